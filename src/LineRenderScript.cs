/*
 * Draws a line from this object to its HingeJoint2D's connectedAnchor and spawns a Knob prefab at
 * that anchor once. Update refreshes both ends every frame, which relies on the LineRenderer
 * having at least two positions.
 */
using UnityEngine;

public class LineRenderScript : MonoBehaviour
{
    LineRenderer myLine;

    [SerializeField] GameObject Knob;
    [SerializeField] Material mat;

    // Use this for initialization
    void Start ()
    {
        myLine = GetComponent<LineRenderer>();
        // The anchor is used directly as the knob's world position.
        Instantiate(Knob, gameObject.GetComponent<HingeJoint2D>().connectedAnchor, Quaternion.identity);

        myLine.material = mat;
        myLine.numCapVertices = 90;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // GetComponent runs every frame here, unlike the cached LineRenderer.
        myLine.SetPosition(0, transform.position);
        myLine.SetPosition(1, gameObject.GetComponent<HingeJoint2D>().connectedAnchor);
    }
}
