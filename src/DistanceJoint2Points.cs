/*
 * Draws a two-point line from just above this object to the DistanceJoint2D's connectedAnchor. It
 * spawns a Knob prefab at that anchor once, and Update refreshes the line's ends every frame.
 */
using UnityEngine;

public class DistanceJoint2Points : MonoBehaviour
{

    LineRenderer myLine;

    [SerializeField] GameObject Knob;
    [SerializeField] Material mat;
    DistanceJoint2D myDis;
	// Use this for initialization
	void Start ()
    {
        myLine = GetComponent<LineRenderer>();
        myDis = GetComponent<DistanceJoint2D>();

        // connectedAnchor is used directly as a world position, both for the knob and for the
        // line's end.
        Instantiate(Knob, myDis.connectedAnchor, Quaternion.identity);

        myLine.material = mat;
        myLine.numCornerVertices = 90;
        myLine.numCapVertices = 90;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The start point sits 0.25 units above the object's pivot.
        myLine.SetPosition(0,gameObject.transform.position + new Vector3(0,0.25f,0));
        myLine.SetPosition(1,myDis.connectedAnchor);
    }
}
