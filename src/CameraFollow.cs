/*
 * Opens the camera at (xMax, yMin) and, after a one-second delay, pans it toward the origin at
 * Speed units per second. Once it reaches exactly (0, 0, -10), canMove becomes true and stays
 * true. From then on LateUpdate keeps the camera on the object named "Circle512X512", clamped to
 * the min/max bounds. The target is looked up by name every Update, and following is skipped while
 * it is missing.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    [SerializeField] private float Speed=5;
    [SerializeField] private float xMax;
    [SerializeField] private float yMax;
    [SerializeField] private float xMin;
    [SerializeField] private float yMin;
    GameObject target;

    bool canMove;
    bool wait;

    // Use this for initialization
    void Awake()
    {
        transform.position = new Vector3(xMax,yMin,-10);
    }

    private void Start()
    {
        Invoke("CamMove",1);
    }
    // Update is called once per frame
    void Update()
    {
        target = GameObject.Find("Circle512X512");
    }

    void LateUpdate()
    {
        // Before the one-second wait ends, and after following starts, this pan does nothing.
        if(!canMove && wait)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, -10), Speed * Time.deltaTime);
        }

        if (target != null && canMove)
        transform.position = new Vector3(Mathf.Clamp(target.transform.position.x, xMin, xMax), Mathf.Clamp(target.transform.position.y, yMin, yMax), transform.position.z);

        if (transform.position == new Vector3(0, 0, -10))
        {
            canMove = true;
        }
    }

    void CamMove()
    {
        wait = true;
       
    }
}
