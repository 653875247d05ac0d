/*
 * Acts as a kill zone for the player while PlayerScript.comp is false. It plays a random fail
 * sound, destroys the player's parent object, and one second later respawns PlayerPrefab where
 * "Ball" stood at scene start. Every sixth death it also shows GameManager's offer canvas, but
 * only when no power-ups are stored.
 */
using UnityEngine;

public class DeadScript : MonoBehaviour
{

    Vector3 startPos;
    [SerializeField] private GameObject PlayerPrefab;
    public int deads;
    // Use this for initialization
    void Start()
    {
        // The spawn point is captured once. Later moves of "Ball" do not change where respawns
        // appear.
        startPos = GameObject.Find("Ball").transform.position;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && !FindObjectOfType<PlayerScript>().comp)
        {
            FindObjectOfType<AudioManager>().Fail[Random.Range(0, FindObjectOfType<AudioManager>().Fail.Length)].Play();
            Destroy(col.gameObject.transform.parent.gameObject);
            Invoke("Instati", 1);

            // deads counts 0 to 5 over five deaths. The sixth death finds 5 > 4, may show the
            // offer, and resets to 0.
            if (deads <= 4)
            {
                deads++;
            }
            else
            {
                if (PlayerPrefs.GetInt("PowerUps") == 0)
                {
                    FindObjectOfType<GameManager>().offerCanvasDisplay();
                }

                deads = 0;
            }
        }

      
    }

    void Instati()
    {
        // Snaps the camera back to the origin before the new player appears.
        Camera.main.transform.position = new Vector3(0, 0, -10);
        Instantiate(PlayerPrefab, startPos, Quaternion.identity);
    }
}
