/*
 * Offsets the local position from where it started: tangent of scaled level time on x and y, sine
 * on z, each multiplied by its Distance component.
 */
using UnityEngine;

public class TanMov : MonoBehaviour {
    public Vector3 Distance;
    public Vector3 MovementFrequency;
 
    private Vector3 Moveposition;
    private Vector3 startPosition;
 
    public bool circular;
 
    void Start()
    {
        startPosition = transform.localPosition;
    }
 
    void Update()
    {
        // A frequency of 0 keeps tan at 0, so that axis stays at its start. Any other frequency
        // repeats every π divided by the frequency seconds; frequency 2 repeats about every 1.57
        // s.
        Moveposition.x = startPosition.x + Mathf.Tan(Time.timeSinceLevelLoad * MovementFrequency.x) * Distance.x;
        if (circular)
        {
            Moveposition.y = startPosition.y + Mathf.Tan(Time.timeSinceLevelLoad * MovementFrequency.y) * Distance.y;
        }
        else
        {
            Moveposition.y = startPosition.y + Mathf.Tan(Time.timeSinceLevelLoad * MovementFrequency.y) * Distance.y;
        }
        Moveposition.z = startPosition.z + Mathf.Sin(Time.timeSinceLevelLoad * MovementFrequency.z) * Distance.z;
        transform.localPosition = new Vector3(Moveposition.x, Moveposition.y, Moveposition.z);
    }
}
