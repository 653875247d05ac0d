/*
 * Drives the player ball and level completion. Start makes sure a GameManager exists, finds the
 * power-up button and counter, and grants a one-time power-up on one level. Update keeps that
 * button matched to the saved count, fades the hands after the ball is tapped, and dims the
 * backgrounds after completion. Triggers flip gravity or teleport the ball, and collisions play
 * sounds under a short cooldown. The first Goal hit calls Levelpaar, which starts effects and
 * LoadNextScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PlayerScript : MonoBehaviour
{
    /// <summary>
    /// Once the ball is tapped these are faded and made dynamic, and they are deactivated when
    /// alpha falls to 0.1.
    /// </summary>
    public GameObject[] hand;
    public GameObject Effects;
    private GameObject EffectPos;
    public bool balltapped, comp;
    Rigidbody2D myRig;
    [SerializeField]
    private int nextSceneLoadTime = 3;
    public Color[] myCol;
    float alpha = 1f;
    GameObject RedHat;
    string red;
    AsyncOperation async;
    public GameObject SmokyTran;
    float BGcolor = 1f;
    public GameObject GameManager;
    public bool PowerComp;
    /// <summary>
    /// Shared sound cooldown: while it is set, neither the obstacle sound nor the spring sound
    /// plays, and ObsTrue clears it.
    /// </summary>
    private bool ObsTouched;

    private Text PowerUpText;
    private GameObject PowerUpButton;

    public GameObject hitImpact;

    public bool lastLevel;
    private bool completed;

    // Use this for initialization
    void Start()
    {

        if (GameObject.Find("GameManager") == null)
        {
            Instantiate(GameManager, new Vector3(0f, 0f, 0f), Quaternion.identity).name = "GameManager";
        }

        myRig = GetComponent<Rigidbody2D>();
        comp = false;
        PowerComp = false;
        EffectPos = GameObject.FindGameObjectWithTag("Goal");
        PowerUpButton = GameObject.Find("btnPower");
        // The PowerUpsText and btnPower objects must both be in the scene, or these lookups and
        // the PowerUp call throw.
        PowerUpText = GameObject.Find("PowerUpsText").GetComponent<Text>();

        PowerUp();

        if (SceneManager.GetActiveScene().name == "256")
        {
            // A missing key reads as 0, so this grant happens once, after which FirstPower stays
            // 1.
            if (PlayerPrefs.GetInt("FirstPower") == 0)
            {
                PlayerPrefs.SetInt("FirstPower", 1);
                PlayerPrefs.SetInt("PowerUps", PlayerPrefs.GetInt("PowerUps") + 1);
                FindObjectOfType<PlayerScript>().PowerUp();

            }
        }

        if (SceneManager.GetActiveScene().name == "306")
        {
            lastLevel = true;
        }
    }

    /// <summary>
    /// Shows the saved count. At zero it disables the button, stops its scale pulse and halves the
    /// text alpha; otherwise it restores all three.
    /// </summary>
    public void PowerUp()
    {
        PowerUpText.text = PlayerPrefs.GetInt("PowerUps").ToString();

        if (PlayerPrefs.GetInt("PowerUps") == 0)
        {
            PowerUpButton.GetComponent<Button>().interactable = false;
            PowerUpButton.GetComponent<TrignometricScale>().enabled = false;
            PowerUpButton.GetComponentInChildren<Text>().color = new Color(1f, 1f, 0f, 0.5f);
        }
        else
        {
            PowerUpButton.GetComponent<Button>().interactable = true;
            PowerUpButton.GetComponent<TrignometricScale>().enabled = true;
            PowerUpButton.GetComponentInChildren<Text>().color = new Color(1f, 1f, 0f, 1f);
        }
    }

    void OnMouseDown()
    {
        balltapped = true;
        comp = false;
        FindObjectOfType<AudioManager>().BallFall.Play();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Gravity")
        {
            // Each Gravity trigger negates the scale, so 1 becomes -1 and the next trigger turns
            // it back to 1.
            myRig.gravityScale = myRig.gravityScale * (-1);
        }
        if (col.gameObject.tag == "Hat")
        {

            // Takes the parent's name from index 9 on and finds "Red hat" plus that suffix as the
            // exit; a name shorter than nine characters makes Substring throw. Only the position
            // is moved, so the ball keeps its velocity.
            red = col.gameObject.transform.parent.name.Substring(9);
            RedHat = GameObject.Find("Red hat" + red);

            transform.position = RedHat.transform.position;

        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Untagged hits play a random collision sound and block sounds for 0.3 s, while GoalChild
        // hits play the spring sound with a 1 s block.
        if (col.collider.tag == "Untagged" && ObsTouched == false)
        {
            FindObjectOfType<AudioManager>().ColSound[Random.Range(0, FindObjectOfType<AudioManager>().ColSound.Length)].Play();
            ObsTouched = true;
            Invoke("ObsTrue", 0.3f);
        }
        if (col.collider.tag == "GoalChild" && ObsTouched == false)
        {
            FindObjectOfType<AudioManager>().Spring.Play();
            ObsTouched = true;
            Invoke("ObsTrue", 1f);
        }

        if (col.collider.tag == "Goal" && completed == false)
        {
            col.collider.GetComponent<SpriteRenderer>().color = Color.red;

            ContactPoint2D contact = col.contacts[0];
            GameObject impact = Instantiate(hitImpact, contact.point, Quaternion.identity);
            impact.transform.localScale = new Vector3(2f, 2f, 2f);
            completed = true;
            Levelpaar();
            FindObjectOfType<AudioManager>().CompSound.Play();
            FindObjectOfType<AudioManager>().CompSound1.Play();
            FindObjectOfType<AudioManager>().Success.Play();
        }
    }

    void ObsTrue()
    {
        ObsTouched = false;
    }

    void Update()
    {
        // Runs every frame, so count changes made elsewhere show without any extra call.
        PowerUp();

        if (balltapped == true)
        {
            // Alpha eases toward 0; at 60 fps the first frame gives 1 × (1 - 2/60) ≈ 0.967.
            alpha = Mathf.Lerp(alpha, 0f, Time.deltaTime * 2f);
            for (int i = 0; i < hand.Length; i++)
            {
                hand[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
                hand[i].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }
        }
        if (alpha <= 0.1f)
        {
            for (int i = 0; i < hand.Length; i++)
            {
                hand[i].SetActive(false);


            }
        }
        if (comp == true)
        {
            BGcolor = Mathf.Lerp(BGcolor, 0.4f, Time.deltaTime * 3f);
            // Backgrounds are found by the BG tag each frame and set to one grey that eases from 1
            // toward 0.4.
            GameObject[] BGColors = GameObject.FindGameObjectsWithTag("BG");

            for (int i = 0; i < BGColors.Length; i++)
            {
                BGColors[i].GetComponent<SpriteRenderer>().color = new Color(BGcolor, BGcolor, BGcolor, 1f);
            }

        }
    }
    IEnumerator LoadNextScene()
    {
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, 1);

        yield return new WaitForSeconds(nextSceneLoadTime);
        if (lastLevel == false)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else
        {
            // For example, build index 10 stores 8.
            PlayerPrefs.SetInt("LevelNumber", SceneManager.GetActiveScene().buildIndex - 2);
            SceneManager.LoadScene("LevelSelection");
        }
        // AdOnNext cycles 0, 1, 2, 0. LoadScene switches scenes at the next frame, so this code
        // still runs.
        if (PlayerPrefs.GetInt("AdOnNext") == 2)
        {
            PlayerPrefs.SetInt("AdOnNext", 0);
        }
        else
        {
            PlayerPrefs.SetInt("AdOnNext", (PlayerPrefs.GetInt("AdOnNext") + 1));

        }
    }
    public void Levelpaar()
    {
        Effects.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().startColor = myCol[Random.Range(0, myCol.Length)];
        Instantiate(Effects, EffectPos.transform.position, Quaternion.identity);
        comp = true;
        StartCoroutine(LoadNextScene());
        // Bursts repeat every 0.1 s until the scene change destroys this object.
        InvokeRepeating("GenerateParticles", 0f, 0.1f);
    }
    void GenerateParticles()
    {
        // Each burst spawns at a random x within 2.5 of the camera, 5 below it and 10 ahead on z.
        GameObject newParticle = Instantiate(Effects, Camera.main.transform.position + new Vector3(Random.Range(-2.5f, 2.5f), -5f, 10f), Quaternion.identity);

        // Integer Random.Range leaves out the upper bound, so the y scale runs from 50 to 89.
        newParticle.transform.localScale = new Vector3(10f, Random.Range(50, 90), 1f);

        newParticle.transform.GetChild(0).gameObject.GetComponent<ParticleSystemRenderer>().sortingOrder = -15;
        newParticle.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().startColor = myCol[Random.Range(0, myCol.Length)];
    }

}
