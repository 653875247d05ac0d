/*
 * Fills a progress bar toward a free sling skin. Each OnCreat call adds 20 percent, capped at 100
 * in PlayerPrefs, and reaching 100 unlocks a random locked sling skin and resets the bar to 0.
 * OnClaim gives the same random unlock at once, and OnClaimByAd does so only after a rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class VicRewardPanel : MonoBehaviour
{
    /// <summary>
    /// Values of 100 or more are stored as 100, for example 100 + 20 is saved as 100.
    /// </summary>
    public int CurProgress { get { return PlayerPrefs.GetInt("VicRewardProgress", 0); } set { if (value >= 100) { PlayerPrefs.SetInt("VicRewardProgress", 100); } else { PlayerPrefs.SetInt("VicRewardProgress", value); } } }

    PopShop PatchCanvas;
    Sling sling;
    public Image curImage, mask;
    public Text progressText;
    public Button ClaimButton;

    private void Awake()
    {
        PatchCanvas = FindObjectOfType<ShopCanvas>().Sling.GetComponent<PopShop>();
        sling = FindObjectOfType<Sling>();
    }

    public void OnCreat()
    {
        // Five calls reach 100 from a fresh start. If every skin is already unlocked, the progress
        // stays at 100, and every later call ends in the "完成" branch.
        CurProgress += 20;
        progressText.text = CurProgress + "%";
        if (CurProgress == 100)
        {
            if (PatchCanvas.IsAllUnlocked())
            {
                mask.gameObject.SetActive(true);
                curImage.gameObject.SetActive(false);
                progressText.text = "完成";
                print("全部解锁");
                return;
            }
            // Random.Range excludes the upper bound, giving 1 to count. The IsAllUnlocked check
            // above keeps the retry loop below from running forever.
            int index = Random.Range(1, PatchCanvas.count+1);

            mask.gameObject.SetActive(false);
            curImage.gameObject.SetActive(true);
            ClaimButton.gameObject.SetActive(false);
            CurProgress = 0;            
            while (PatchCanvas.skinItems[index-1].isUnlock)
            {
                index = Random.Range(1, PatchCanvas.count+1);
            }
            PatchCanvas.skinItems[index-1].isUnlock = true;
            PatchCanvas.skinItems[index-1].UpdateStatus();

            // PatchSprites is indexed with index - 1, the same order the shop uses for its items.
            curImage.sprite = sling.PatchSprites[index - 1];
        }
        else
        {
            mask.gameObject.SetActive(true);
            curImage.gameObject.SetActive(false);
        }
    }

    public void OnClaimByAd()
    {
        SDKManager.Instance.OnADClick(OnClaim);   //发送广告
    }

    public void OnClaim()
    {

        // The early return leaves ClaimButton and CurProgress unchanged.
        if (PatchCanvas.IsAllUnlocked())
        {
            mask.gameObject.SetActive(true);
            curImage.gameObject.SetActive(false);
            progressText.text = "完成";
            print("全部解锁");
            return;
        }
        ClaimButton.gameObject.SetActive(false);
        CurProgress = 0;

        int index = Random.Range(1, PatchCanvas.count+1);
        while (PatchCanvas.skinItems[index-1].isUnlock)
        {
            index = Random.Range(1, PatchCanvas.count + 1);
        }
        PatchCanvas.skinItems[index-1].isUnlock = true;
        PatchCanvas.skinItems[index-1].UpdateStatus();

        curImage.sprite = sling.PatchSprites[index - 1];
        mask.gameObject.SetActive(false);
        curImage.gameObject.SetActive(true);

        progressText.text = "完成";
    }


}
