/*
 * Moves an object back and forth between its start position and the start plus movPos, going out
 * at upSpeed and back at downSpeed in units per second. It reverses only on exact arrival at
 * either end. A Player that collides while the object is moving out is pushed along the object's
 * up axis.
 */
using UnityEngine;

public class MovingSpeed : MonoBehaviour
{

    public Vector3 movPos;
    Vector3 initPos;
    Vector3 finalPos;
    [SerializeField] int upSpeed;
    [SerializeField] int downSpeed;
    bool moveUp;
    [SerializeField] int force;
    // Use this for initialization
    void Start ()
    {
        initPos = gameObject.transform.position;
        // Both ends are fixed at Start, so later changes to movPos have no effect.
        finalPos = gameObject.transform.position + movPos;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The first frame finds the object at initPos and starts the outward trip. If movPos is
        // zero, the second check wins and the object stays put.
        if(transform.position == initPos)
        {
            moveUp = true;
        }
        if(transform.position == finalPos)
        {
            moveUp = false;
        }

        if(moveUp)
        {
            transform.position = Vector3.MoveTowards(transform.position, finalPos, upSpeed * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, initPos, downSpeed * Time.deltaTime);
        }
	}

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag=="Player" && moveUp)
        {
            // The push is applied once for each contact that begins, scaled by force.
            col.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * force);
        }
    }
}
