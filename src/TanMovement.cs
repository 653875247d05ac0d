/*
 * Moves the object away from its start local position with tangent curves on x and y and a sine on
 * z. All three are driven by time since the level loaded and scaled by Distance.
 */
using UnityEngine;

public class TanMovement : MonoBehaviour {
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
        // With frequency 1 and Distance.x 2, at 0.785 s tan is 1, so x is start + 2. Near 1.57 s
        // the offset races off toward infinity and then comes back from the far side.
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
