/*
 * Handles the powered ball's contact with the goal and its cleanup. If the goal is reached while
 * PlayerScript.comp is false, it plays two sounds, sets PowerComp and calls Levelpaar. It does
 * this through a trigger or a physical collision, and the collision path also marks the hit point.
 * The ball removes itself after a fixed lifetime or when it touches an object tagged MainCamera.
 */
using UnityEngine;

public class BallPowerScript : MonoBehaviour
{
    private Animator myAnim;
    public GameObject hitImpact;
    // Use this for initialization
    void Start()
    {
        // Removes the ball 2.5 seconds after it spawns even if it never reaches the goal or the
        // camera.
        Destroy(gameObject, 2.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The comp check stops a second completion after the level is already done, for example
        // after a trigger hit has already run.
        if (col.gameObject.tag == "Goal" && !FindObjectOfType<PlayerScript>().comp)
        {
            FindObjectOfType<AudioManager>().CompSound1.Play();
            FindObjectOfType<AudioManager>().Success.Play();
            FindObjectOfType<PlayerScript>().PowerComp = true;
            FindObjectOfType<PlayerScript>().Levelpaar();
        }
        if (col.gameObject.tag == "MainCamera")
        {
            Destroy(gameObject);

        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Goal" && !FindObjectOfType<PlayerScript>().comp)
        {
            // Only the collision path tints the goal red and spawns hitImpact at the first contact
            // point. A trigger gives no contact points to place it at.
            col.collider.GetComponent<SpriteRenderer>().color = Color.red;
            ContactPoint2D contact = col.contacts[0];
            GameObject impactEffect = Instantiate(hitImpact, contact.point, Quaternion.identity);
            // Draws the impact effect at twice its unit scale (2, 2, 2).
            impactEffect.transform.localScale = new Vector3(2, 2, 2);
            FindObjectOfType<AudioManager>().CompSound1.Play();
            FindObjectOfType<AudioManager>().Success.Play();
            FindObjectOfType<PlayerScript>().PowerComp = true;
            FindObjectOfType<PlayerScript>().Levelpaar();
        }
        if (col.gameObject.tag == "MainCamera")
        {
            Destroy(gameObject);
        }
    }
}
