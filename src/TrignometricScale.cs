/*
 * Pulses the local scale around its starting value, held in StartScale, by ScaleLimit on each
 * axis. PlayerScript.PowerUp turns it on or off, so the power-up button pulses only while
 * power-ups remain.
 */
using UnityEngine;

public class TrignometricScale : MonoBehaviour
{
    public Vector3 ScaleLimit;
    public Vector3 ScaleFrequency;

    private Vector3 FinalScale;
    private Vector3 StartScale;

    void Start()
    {
        StartScale = transform.localScale;
    }

    void Update()
    {
        FinalScale.x = StartScale.x + Mathf.Sin(Time.timeSinceLevelLoad * ScaleFrequency.x) * ScaleLimit.x;
        FinalScale.y = StartScale.y + Mathf.Sin(Time.timeSinceLevelLoad * ScaleFrequency.y) * ScaleLimit.y;
        FinalScale.z = StartScale.z + Mathf.Sin(Time.timeSinceLevelLoad * ScaleFrequency.z) * ScaleLimit.z;

        transform.localScale = new Vector3(FinalScale.x, FinalScale.y, FinalScale.z);
    }
}
