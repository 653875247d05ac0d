/*
 * Swings the local Euler angles around their starting values by up to AngleLimit on each axis,
 * timed by a sine of level time.
 */
using UnityEngine;

public class TrignometricRotation : MonoBehaviour
{
    public Vector3 AngleLimit;
    public Vector3 RotationFrequency;

    private Vector3 FinalRotation;
    private Vector3 StartRotation;

    void Start()
    {
        StartRotation = transform.localEulerAngles;
    }

    void Update()
    {
        // For example, AngleLimit.z 30 with frequency 2 swings z between -30 and +30 degrees from
        // its start once every π seconds.
        FinalRotation.x = StartRotation.x + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.x) * AngleLimit.x;
        FinalRotation.y = StartRotation.y + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.y) * AngleLimit.y;
        FinalRotation.z = StartRotation.z + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.z) * AngleLimit.z;

        transform.localEulerAngles = new Vector3(FinalRotation.x, FinalRotation.y, FinalRotation.z);
    }
}
