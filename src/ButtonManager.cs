/*
 * Runs the in-level buttons: camera paging left and right, a power-up that can be used once per
 * scene load, restart, and Escape back to level selection. btnRight and btnLeft only pick a target
 * and clear a reached flag. Update then moves the camera toward that target and sets the flag
 * again on exact arrival. A new swipe needs both flags set and LevelSelection's moving flag
 * cleared, so a swipe never starts while another pan is running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{

    /// <summary>
    /// True means no swipe is in progress in that direction. The buttons clear these flags and
    /// Update sets them again.
    /// </summary>
    public bool reachedR = true;
    public bool reachedL = true;
    public Vector3 rightPos;
    public Vector3 leftPos;

    public GameObject PowerPlane;

    bool Power;

    public Text levelNumber;

    // Use this for initialization
    void Start()
    {
        Power = true;

        // The label is optional, and the null check lets scenes without it still start.
        if (levelNumber!=null)
        {
            levelNumber.text = SceneManager.GetActiveScene().name;
        }
    }

    /// <summary>
    /// Reloads the active scene by build index, the same way Restart does.
    /// </summary>
    void Rel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }

    public void btnRight()
    {
        // Pages are 5.625 units wide. From x = 0, four steps reach 22.5, which still passes the <
        // 22.6 test, so the rightmost target is 28.125.
        if(Camera.main.transform.position.x < 22.6f && reachedR && reachedL && !FindObjectOfType<LevelSelection>().moving)
        {
            FindObjectOfType<AudioManager>().Swipe.Play();
            rightPos = Camera.main.transform.position + new Vector3(5.625f, 0, 0);
            reachedR = false;
        }
       
    }
    public void btnLeft()
    {
        // Left paging stops once the camera is back at x = 0.
        if (Camera.main.transform.position.x > 0 && reachedL && reachedR && !FindObjectOfType<LevelSelection>().moving)
        {
            FindObjectOfType<AudioManager>().Swipe.Play();

            leftPos = Camera.main.transform.position + new Vector3(-5.625f, 0, 0);
            reachedL = false;
        }
      

    }

    public void btnPower()
    {
        // Power is set only in Start, so the power-up fires once per scene load even if PowerUps
        // is still above zero.
        if (PlayerPrefs.GetInt("PowerUps") > 0 && Power)
        {
            PlayerPrefs.SetInt("PowerUps",PlayerPrefs.GetInt("PowerUps")-1);

            FindObjectOfType<AudioManager>().PowerUp.Play();

            Instantiate(PowerPlane,new Vector3(-8.5f,2,-0.01f),Quaternion.Euler(new Vector3(0,0,8)));
            Power = false;

            FindObjectOfType<PlayerScript>().PowerUp();
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }



    // Update is called once per frame
    void Update()
    {
        if (!reachedR)
        {
            // Moves 0.5 units per frame, not per second, so a 5.625 page takes 12 frames.
            // MoveTowards lands exactly on the target, so the equality test does end the pan.
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, rightPos, 0.5f);
            if (Camera.main.transform.position == rightPos)
            {
                reachedR = true;
            }
        }

        if (!reachedL)
        {
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, leftPos, 0.5f);
            if (Camera.main.transform.position == leftPos)
            {
                reachedL = true;
            }
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Saves the build index minus two under "LevelNumber" before leaving for the selection
            // scene.
            PlayerPrefs.SetInt("LevelNumber", SceneManager.GetActiveScene().buildIndex - 2);
            SceneManager.LoadScene("LevelSelection");
        }
    }
}
