using UnityEngine;

public class BGFlip : MonoBehaviour 
{
    public Sprite bg;
	// Use this for initialization
	void Start () {

        GetComponent<SpriteRenderer>().sprite = bg;

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
