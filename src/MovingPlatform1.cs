/*
 * Moves a platform between position1 and position2. ChangeTarget flips currentState, picks the
 * matching target and reschedules itself every resetTime seconds. Update eases toward newPosition,
 * starting from movingPlatforms' position.
 */
using UnityEngine;

public class MovingPlatform1 : MonoBehaviour {

    public Transform movingPlatforms;
    public Transform position1;
    public Transform position2;

    public Vector2 newPosition;

    public string currentState;

    public float smooth;
    public float resetTime;

    // Use this for initialization
    void Start ()
    {
        ChangeTarget();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Each frame covers a smooth*deltaTime share of the remaining distance. With smooth 2 at
        // 60 fps that is about 3.3%, so the target is approached but not reached exactly.
        transform.position = Vector2.Lerp(movingPlatforms.position, newPosition, smooth * Time.deltaTime);
	}

    void ChangeTarget()
    {
        if (currentState == "Moving to Position 1")
        {
            currentState = "Moving to Position 2";
            newPosition = position2.position;
        }
        else if (currentState == "Moving to Position 2")
        {
            currentState = "Moving to Position 1";
            newPosition = position1.position;
        }
        else if(currentState==string.Empty)
        {
            currentState = "Moving to Position 2";
            newPosition = position2.position;
        }

        // The timer reschedules itself, so the target switches every resetTime seconds whether or
        // not the platform has arrived.
        Invoke("ChangeTarget", resetTime);
    }
}
