/*
 * On Awake, labels the text mesh with its grandparent's name at font size 300 and sorting order 2,
 * so the object must have a grandparent.
 */
using UnityEngine;

public class SortingScript : MonoBehaviour
{
    MeshRenderer myMesh;
    TextMesh myText;

    void Awake()
    {
        myMesh = GetComponent<MeshRenderer>();
        myMesh.sortingOrder = 2;
        myText = GetComponent<TextMesh>();
        myText.text = gameObject.transform.parent.parent.gameObject.name;
        myText.fontSize = 300;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
