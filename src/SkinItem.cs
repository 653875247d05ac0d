/*
 * Shows one skin slot in a PopShop. Its lock state is kept in PlayerPrefs under a key built from
 * the shop type and the 1-based curIndex. Start loads the sprite and the selection, then
 * UpdateStatus turns the image, lock and selection overlays on or off. Select clears the previous
 * item's highlight, saves curIndex - 1 as the shop selection and tells the Sling to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{
    [HideInInspector]
    public PopShop popShop;
    public PopShopType curType { get { return popShop.curShopType; } }
    public int curIndex;
    [HideInInspector]
    public bool isSelect;
    /// <summary>
    /// For example, sling item 3 uses the key "SkinItemKeySling3".
    /// </summary>
    private string key { get { return "SkinItemKey" + curType + curIndex; } }
    public bool isUnlock
    {
        get { return PlayerPrefs.GetInt(key, 0) == 1 ? true : false; }
        // The setter writes 1 whatever value is assigned.
        set { PlayerPrefs.SetInt(key, 1); }
    }

    public Image select, locked, curImage;
    public Button SelectButton;
    void Start()
    {//从Resources中获取图片
        // The sprite path is the shop type plus the index, for example "Ball/5".
        curImage.overrideSprite = Resources.Load(curType + "/" + curIndex, typeof(Sprite)) as Sprite;
        // Because the setter always stores 1, this leaves the first skin unlocked.
        if (curIndex==1)
        {
            isUnlock = false;
        }       
        if (popShop.CurSelect== curIndex-1)
        {
            isSelect = true;
        }
        UpdateStatus();
    }

    
    public void Select()
    {
        // CurSelect is 0-based, and so is the array, so this clears the highlight of the
        // previously chosen item.
        popShop.skinItems[popShop.CurSelect].isSelect = false;
        popShop.skinItems[popShop.CurSelect].UpdateStatus();

        isSelect = true;
        popShop.CurSelect = curIndex-1;
        // A Sling is present only in some scenes, so it is notified only when found.
        if (FindObjectOfType<Sling>())
        {
            FindObjectOfType<Sling>().OnChange();
        }
        UpdateStatus();
    }

    public void UnLock()
    {
        isUnlock = true;
        UpdateStatus();
    }

    public void UpdateStatus()
    {
        if (isUnlock==false)
        {
            curImage.gameObject.SetActive(false);
            locked.gameObject.SetActive(true);
            select.gameObject.SetActive(false);
        }
        else
        {
            if (isSelect)
            {
                curImage.gameObject.SetActive(true);
                locked.gameObject.SetActive(false);
                select.gameObject.SetActive(true);
            }
            else
            {
                curImage.gameObject.SetActive(true);
                locked.gameObject.SetActive(false);
                select.gameObject.SetActive(false);
            }
            
        }
    }
}
