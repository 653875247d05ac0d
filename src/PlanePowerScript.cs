/*
 * Runs an air strike. On spawn it plays a sound and, from 0.2 s on, fires a powerBall every 0.13 s
 * from its first child, pushed down and to the left. After 1.5 s it plays a falling sound.
 */
using UnityEngine;

public class PlanePowerScript : MonoBehaviour
{
    public GameObject powerBall;

    void Start()
    {
        FindObjectOfType<AudioManager>().AirStrike.Play();
        InvokeRepeating("GeneratePowerBall", 0.2f, 0.13f);
        Invoke("BallFall", 1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        // Moves a fixed 0.08 units per frame toward a point offset from the camera, so its speed
        // follows the frame rate.
        transform.position = Vector3.MoveTowards(transform.position, Camera.main.transform.position + new Vector3(8f, 3.5f, 9.99f), 0.08f);
    }

    private void GeneratePowerBall()
    {
        GameObject newball = Instantiate(powerBall, gameObject.transform.GetChild(0).position, Quaternion.identity);
        newball.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, -1f) * 120f);
    }

    private void BallFall()
    {
        FindObjectOfType<AudioManager>().BallAirFall.Play();
    }
}
