/*
 * Lets the player drag an obstacle after holding on it, inside a clamped box. OnMouseDown saves
 * the grab offset and arms dragging. Update adds hold time while the pointer ray hits a collider
 * with this object's name. Once 0.4 s have built up, the obstacle follows the pointer at half game
 * speed with a darker background. OnMouseUp restores speed, colour and counters.
 */
using UnityEngine;

public class ObstacleMove : MonoBehaviour
{
    [SerializeField]
    private GameObject obstacleBG;

    [SerializeField]
    private float xMin, xMax, yMin, yMax;

    private bool tapped;
    private float tappedTime;
    private Vector3 grabOffset;

    void Start()
    {
        obstacleBG.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.15f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null)
            {
                if (hit.collider.name == gameObject.name)
                {
                    tappedTime += Time.deltaTime;
                }
            }
        }

        if (tapped && tappedTime >= 0.4f)
        {
            Time.timeScale = 0.5f;
            obstacleBG.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.4f);
            // Subtracting grabOffset keeps the grab point under the pointer: grabbing 1 unit right of
            // centre keeps the pointer 1 unit right of centre instead of snapping the centre onto it.
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + new Vector3(0f, 0f, 10f) - grabOffset;
            // Each axis is held inside its bounds; for example, with xMax 2 a pointer at x 3.5
            // leaves the obstacle at x 2.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMin, xMax), Mathf.Clamp(transform.position.y, yMin, yMax), transform.position.z);
        }
    }

    private void OnMouseDown()
    {
        FindObjectOfType<AudioManager>().Tap.Play();
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + new Vector3(0f, 0f, 10f);
        grabOffset = mousePos - transform.position;
        tapped = true;
    }

    private void OnMouseUp()
    {
        Time.timeScale = 1f;
        tapped = false;
        tappedTime = 0f;
        obstacleBG.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.15f);
    }
}
