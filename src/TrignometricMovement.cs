/*
 * Swings the object around its start local position with sines scaled by Distance and driven by
 * level time. With circular set, y uses cosine, so equal x and y frequencies trace an ellipse
 * instead of a straight back-and-forth line.
 */
using UnityEngine;

public class TrignometricMovement : MonoBehaviour {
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
        Moveposition.x = startPosition.x + Mathf.Sin(Time.timeSinceLevelLoad * MovementFrequency.x) * Distance.x;
        if (circular)
        {
            // At time 0 the cosine is 1, so the object starts Distance.y above its start point.
            Moveposition.y = startPosition.y + Mathf.Cos(Time.timeSinceLevelLoad * MovementFrequency.y) * Distance.y;
        }
        else
        {
            Moveposition.y = startPosition.y + Mathf.Sin(Time.timeSinceLevelLoad * MovementFrequency.y) * Distance.y;
        }
        Moveposition.z = startPosition.z + Mathf.Sin(Time.timeSinceLevelLoad * MovementFrequency.z) * Distance.z;
        transform.localPosition = new Vector3(Moveposition.x, Moveposition.y, Moveposition.z);
    }
}
