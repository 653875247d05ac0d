/*
 * Flips the obstacle 180 degrees on a double tap. The first tap starts a 0.5 s window that Update
 * counts. A second tap inside that window rotates the obstacle and clears the count, as an expired
 * window or a late second tap does.
 */
using UnityEngine;

public class ObstacleRotate : MonoBehaviour
{
    private float click;
    private float clickTime;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (click == 1 && clickTime < 0.5)
        {
            clickTime += Time.deltaTime;
        }

        if (click == 1 && clickTime >= 0.5)
        {
            click = 0;
            clickTime = 0;
        }

        if (click == 2 && clickTime < 0.5)
        {
            click = 0;
            clickTime = 0;
            transform.Rotate(0, 0, 180);
        }

        if (click == 2 && clickTime >= 0.5)
        {
            click = 0;
            clickTime = 0;
        }

    }


    private void OnMouseDown()
    {
        FindObjectOfType<AudioManager>().Tap.Play();
        click += 1;

    }

}
