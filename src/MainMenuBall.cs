/*
 * When the ball enters a "Goal" trigger, it plays two sounds, spawns Effects with a random
 * particle colour and starts the smoke-in. After 0.6 s it plays the smoke-out and lets
 * MainMenuScript's preloaded LevelMenu scene activate.
 */
using UnityEngine;

public class MainMenuBall : MonoBehaviour
{

    public GameObject Effects;
    public Color[] myCol;
    Animator myAnim;
	// Use this for initialization
	void Start ()
    {
        myAnim = GameObject.FindGameObjectWithTag("Smoky").GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Goal")
        {
            FindObjectOfType<AudioManager>().CompSound1.Play();
            FindObjectOfType<AudioManager>().Spring.Play();

            // The colour is written to the referenced Effects object's first child before cloning,
            // so the new instance starts with it. An empty myCol would throw.
            Effects.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().startColor = myCol[Random.Range(0, myCol.Length)];
            Instantiate(Effects, transform.position, Quaternion.identity);

          myAnim.SetTrigger("SmokeIn");

            Invoke("LoadNextScene",0.6f);
          

        }
    }

    void LoadNextScene()
    {
        myAnim.SetTrigger("SmokeOut");

        // Depends on MainMenuScript.Start having begun the held LevelMenu load. Setting this flag
        // lets the scene switch.
        FindObjectOfType<MainMenuScript>().Masync.allowSceneActivation = true;
    }
}
