/*
 * Runs the main menu. Awake puts a random sprite on the "BG"-tagged object. Start begins a held
 * async load of "LevelMenu", which MainMenuBall later releases. Each Update handles taps on
 * btnPlay, moves the object named "PowerPlane" toward PlanePos, and fades the hand sprites: down
 * to 0 with physics enabled after the ball is tapped, otherwise up toward 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    [SerializeField] Sprite[] BG;

    /// <summary>
    /// Starts at 0, so the hands fade in when the menu opens.
    /// </summary>
    float alpha;

    public GameObject[] hand;

    public bool balltapped;

    public AsyncOperation Masync;

    public Vector3 PlanePos;
    public GameObject CreditsCanvas;

    // Use this for initialization
    void Awake ()
    {
        GameObject.FindGameObjectWithTag("BG").GetComponent<SpriteRenderer>().sprite = BG[Random.Range(0, BG.Length)];
    }

    private void Start()
    {
        Masync = SceneManager.LoadSceneAsync("LevelMenu");
        Masync.allowSceneActivation = false;

        FindObjectOfType<AudioManager>().AirStrikeShort.Play();

    }
    // Update is called once per frame
    void Update ()
    {

        Buttons();

        Animations();

        if (balltapped)
        {

            // The time-scaled fade-out never reaches exactly 0.
            alpha = Mathf.Lerp(alpha, 0, Time.deltaTime*2);
            for (int i = 0; i < hand.Length; i++)
            {
                hand[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                hand[i].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                
            }

           
        }
        if (!balltapped)
        {

            // The factor of 0.05 per frame ignores frame time. After 20 frames alpha is about 1 -
            // 0.95^20 ≈ 0.64.
            alpha = Mathf.Lerp(alpha, 1, 0.05f);
            for (int i = 0; i < hand.Length; i++)
            {
                hand[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);

            }


            
        }
    }

    void Buttons()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A zero-length raycast returns whatever collider lies under the tap point.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                // Presses are ignored whenever timeScale is not exactly 1.
                if (hit.collider.name == "btnPlay" && Time.timeScale == 1)
                {
                    SceneManager.LoadScene("LevelMenu");
                    
                }
            }
        }
    }

    void Animations()
    {
        // Moves 0.15 units per frame, and the object is looked up by name twice each frame.
        GameObject.Find("PowerPlane").transform.position = Vector3.MoveTowards(GameObject.Find("PowerPlane").transform.position, PlanePos, 0.15f);
    }

    /// <summary>
    /// OnMouseDown fires only if this object has a collider. The timeScale check matches the one on
    /// btnPlay.
    /// </summary>
    private void OnMouseDown()
    {
        if (Time.timeScale == 1)
        {
            balltapped = true;
            FindObjectOfType<AudioManager>().BallFall.Play();
            FindObjectOfType<AudioManager>().ButtonTap.Play();
        }
    }
}
