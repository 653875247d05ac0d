/*
 * Handles a level-select ball. Each frame LevelCheck pans the camera toward the page of the
 * highest unlocked ten-level group, then clears moving, which ButtonManager waits for before it
 * allows paging. A tap starts an async load of "Level " plus the parent's name, with activation
 * held back, and fades the ball, its label and two hand objects. One second later the smoke
 * animation plays in, and 0.7 s after that it plays out and the load is released.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Starts fully opaque and only decreases after a tap.
    /// </summary>
    float alpha = 1;
    GameObject[] hand;
    /// <summary>
    /// True while the automatic camera pan is running.
    /// </summary>
    public bool moving = true;
    bool balltapped;
    public GameObject Effects;
    public Color[] myCol;
    AsyncOperation async;
    Animator myAnim;


    // Use this for initialization
    void Awake()
    {
        // Marks Level 1 as unlocked, so LevelCheck's last branch always has a target.
        PlayerPrefs.SetInt("Level 1", 1);

    }

    private void Start()
    {
        hand = new GameObject[2];
        for (int i = 0; i < hand.Length; i++)
        {
            // Takes the parent's children at indices 1 and 2, so the parent needs at least three
            // children.
            hand[i] = transform.parent.GetChild(i + 1).gameObject;
        }

        moving = true;
        myAnim = GameObject.FindGameObjectWithTag("Smoky").GetComponentInChildren<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        LevelCheck();

        if (balltapped)
        {
            // Each frame removes a 2*deltaTime share of what remains. At 60 fps that is about
            // 3.3%, leaving roughly 0.13 after one second, and it never reaches exactly 0.
            alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * 2);
            for (int i = 0; i < hand.Length; i++)
            {
                hand[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                // Switching the hands to dynamic lets physics drop them while they fade.
                hand[i].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                gameObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>().color = new Color(1, 1, 1, alpha);
            }


        }
    }

    void OnMouseDown()
    {
        FindObjectOfType<AudioManager>().CompSound1.Play();
        FindObjectOfType<AudioManager>().ButtonTap.Play();
        balltapped = true;
        Invoke("Anim", 1);
        // Disabling the collider stops a second tap from starting another load.
        GetComponent<CircleCollider2D>().enabled = false;

        // A parent named "7" loads "Level 7". Holding activation keeps the current scene on screen
        // until LoadScene.
        async = SceneManager.LoadSceneAsync("Level " + transform.parent.gameObject.name);
        async.allowSceneActivation = false; 
    }

    void Anim()
    {
        // Runs one second after the tap. It triggers the smoke-in and schedules the switch for 0.7
        // s later, 1.7 s in total.
        myAnim.SetTrigger("SmokeIn");

        Invoke("LoadScene", 0.7f);
      
    }

    void LoadScene()
    {
        myAnim.SetTrigger("SmokeOut");

        // Releasing activation lets the preloaded level replace this scene once loading finishes.
        async.allowSceneActivation = true;
    }

    void LevelCheck()
    {
        if (moving)
        {
            // Checks group unlocks from highest to lowest, so the camera goes only to the newest
            // group. For example, "Level 21" set and "Level 31" unset sends it to "21-30". It
            // moves 0.02 units per frame, and exact arrival clears moving.
            if (PlayerPrefs.GetInt("Level 51") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("51-60").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("51-60").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }

            }
            else if (PlayerPrefs.GetInt("Level 41") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("41-50").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("41-50").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            else if (PlayerPrefs.GetInt("Level 31") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("31-40").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("31-40").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }

            }
            else if (PlayerPrefs.GetInt("Level 21") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("21-30").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("21-30").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            else if (PlayerPrefs.GetInt("Level 11") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("11-20").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("11-20").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
            else if (PlayerPrefs.GetInt("Level 1") == 1)
            {
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, GameObject.Find("1-10").transform.position + new Vector3(0, 0, -10), 0.02f);
                if (Camera.main.transform.position == GameObject.Find("1-10").transform.position + new Vector3(0, 0, -10))
                {
                    moving = false;
                }
            }
        }
    }

}
