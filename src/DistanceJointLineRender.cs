/*
 * Draws a three-point line that runs from child 0 through the DistanceJoint2D's connectedAnchor to
 * child 1, so the object needs at least two children. A Knob prefab is spawned at the anchor once.
 */
using UnityEngine;

public class DistanceJointLineRender : MonoBehaviour
{

    LineRenderer myLine;

    [SerializeField]
    GameObject Knob;
    [SerializeField]
    Material mat;
    DistanceJoint2D myDis;
    // Use this for initialization
    void Start()
    {
        myLine = GetComponent<LineRenderer>();
        myDis = GetComponent<DistanceJoint2D>();

        Instantiate(Knob, myDis.connectedAnchor, Quaternion.identity);

        myLine.material = mat;
        myLine.numCornerVertices = 90;
        myLine.numCapVertices = 90;
        // Three positions must exist before Update writes index 2.
        myLine.positionCount = 3;
    }

    // Update is called once per frame
    void Update()
    {
        myLine.SetPosition(0, gameObject.transform.GetChild(0).position);
        myLine.SetPosition(1, myDis.connectedAnchor);
        myLine.SetPosition(2, gameObject.transform.GetChild(1).position);
    }
}
