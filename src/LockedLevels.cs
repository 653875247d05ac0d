/*
 * Makes a level ball look and act locked or unlocked. Awake first forces the locked setup, then
 * builds the level name from the parent object's numeric name. UnLockLevels then reads that name's
 * PlayerPrefs flag and either enables the collider, physics and label at full colour, or greys the
 * ball, shows its second child and tints the parent's children 1 and 2.
 */
using UnityEngine;

public class LockedLevels : MonoBehaviour {

    string levelName;

    // Use this for initialization
    void Awake ()
    {
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        GetComponentInChildren<MeshRenderer>().enabled = false;
        GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f, 0.7f);
        // The second child stays hidden unless the level turns out to be locked.
        gameObject.transform.GetChild(1).gameObject.SetActive(false);

        // Parsing normalises the name, so a parent named "07" gives "Level 7". A non-numeric name
        // throws FormatException and ends Awake before any unlock check.
        levelName = "Level " + int.Parse(gameObject.transform.parent.name).ToString();

        UnLockLevels();
    }
	
	void UnLockLevels()
    {
        // Only a stored value of exactly 1 unlocks. A missing key reads as 0 and stays locked.
        if(PlayerPrefs.GetInt(levelName) == 1)
        {
            GetComponent<CircleCollider2D>().enabled = true;
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            GetComponentInChildren<MeshRenderer>().enabled = true;
            gameObject.transform.GetChild(1).gameObject.SetActive(false);
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
           
        }
        else
        {
            GetComponent<CircleCollider2D>().enabled = false;
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            GetComponentInChildren<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 0.8f);
            gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f, 0.9f);
            // These are the same parent child indices that LevelSelection fades and drops as its
            // hand objects.
            gameObject.transform.parent.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f, 0.9f);
            gameObject.transform.parent.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f, 0.9f);
        }
    }
}
