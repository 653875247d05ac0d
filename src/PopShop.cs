/*
 * Builds and runs a skin shop for one PopShopType, with 27 sling skins or 12 ball skins. CreatShop
 * must run before the other methods, because they index skinItems. Unlocking chooses a random
 * locked item by coin or by a rewarded ad. The selected skin is stored in PlayerPrefs per shop
 * type, as a 0-based index that Sling and SkinItem read.
 */
using UnityEngine;
using UnityEngine.UI;

public enum PopShopType { Sling,Ball}   //皮肤商店分为弹弓和小球


public class PopShop : MonoBehaviour
{
    public PopShopType curShopType;
    public SkinItem skinItem;
    public SkinItem[] skinItems;
    public Transform grid;

    public int count { get { return curShopType == PopShopType.Sling ? 27 : 12; } }     //27个弹弓皮肤    12个小球皮肤
    /// <summary>
    /// The enum name forms the key, for example "KeyCurSelectSling" for the sling shop, so each
    /// shop keeps its own selection.
    /// </summary>
    private string KeyCurSelect { get { return "KeyCurSelect" + curShopType; } }
    /// <summary>
    /// This is a 0-based index with a default of 0, so the first skin is the default selection.
    /// SkinItem stores curIndex - 1 here.
    /// </summary>
    public int CurSelect
    {
        get { return PlayerPrefs.GetInt(KeyCurSelect, 0); }
        set { PlayerPrefs.SetInt(KeyCurSelect, value); }
    }
    void Start()
    {
    }

    
    //创建子物体
    public void CreatShop()
    {
        skinItems = new SkinItem[count];
        for (int i = 0; i < skinItems.Length; i++)
        {
            // Each entry comes from the "SkinItem" prefab in Resources and is parented under grid.
            // curIndex is 1-based, from 1 to count.
            SkinItem item = Instantiate(Resources.Load("SkinItem", typeof(GameObject)) as GameObject,grid).GetComponent<SkinItem>();
            item.curIndex = i + 1;
            item.popShop = this;
            skinItems[i] = item;
        }
    }
    
    //通过金币随机解锁一款 金币200
    public void RandomByCoin()
    {
        // The guard is required because the retry loop below would never end once every item is
        // unlocked.
        if (IsAllUnlocked())
        {
            print("全部解锁");
            return;
        }
        if(ShopCoins.isCoinEnough(200))
        {
            // UseCoin adds its argument, so spending passes a negative amount.
            ShopCoins.UseCoin(-200);
            // Random.Range with int arguments excludes the upper bound, so count + 1 gives 1 to
            // count. The loop keeps drawing until it hits a locked item.
            int index = Random.Range(1, count + 1);
            while (skinItems[index-1].isUnlock)
            {
                index = Random.Range(1, count + 1);
            }
            skinItems[index - 1].isUnlock = true;
            skinItems[index - 1].UpdateStatus();
        }
        else
        {
            FindObjectOfType<TIPS>().ShowMessage("金币不足");
        }

    }
    //通过广告随机解锁一个
    public void RandomByAd()
    {
        SDKManager.Instance.OnADClick(RandomByAdCallBack);   //发送广告
    }
    public void RandomByAdCallBack()
    {
        if (IsAllUnlocked())
        {
            print("全部解锁");
            return;
        }
        int index = Random.Range(1, count + 1);
        while (skinItems[index - 1].isUnlock)
        {
            index = Random.Range(1, count + 1);
        }
        skinItems[index - 1].isUnlock = true;
        skinItems[index - 1].UpdateStatus();
    }
    //判断是否全部解锁
    public bool IsAllUnlocked()
    {
        // Returns false for an empty array. Otherwise it returns true only when the loop finishes
        // without finding a locked item.
        bool isAll = false;
        
        for (int i = 0; i < skinItems.Length; i++)
        {
            if (!skinItems[i].isUnlock)
            {isAll = false; break; }
            else
                isAll = true;
        }

        return isAll;
    }
}
