using UnityEngine;

public class GravityScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            GetComponent<CircleCollider2D>().enabled = false;
            Invoke("truekarega",1);
        }
    }

    void truekarega()
    {
        GetComponent<CircleCollider2D>().enabled = true;
    }
}
