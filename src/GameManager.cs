/*
 * Shows and hides the offer canvas and records a video reward as the "RewardTime" flag. Pressing
 * Delete wipes every PlayerPrefs key, which clears level unlocks and the PowerUps count.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public GameObject OfferCanvas;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
        }
	}


    public void offerCanvasDisplay()
    {
        OfferCanvas.SetActive(true);
    }
    public void btnOfferCanvasNo()
    {
        // Resets time to normal speed, whatever it was before, as the canvas closes.
        Time.timeScale = 1;
        OfferCanvas.SetActive(false);
    }

    public void WatchVideoReward()
    {
        
        PlayerPrefs.SetInt("RewardTime",1);
    }
}
