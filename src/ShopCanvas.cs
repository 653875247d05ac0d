/*
 * Holds the shop UI as a single instance that persists across scenes and shows either the sling
 * shop or the ball shop with the coin panel. Start builds the items of both PopShop children, and
 * Sling and VicRewardPanel find this object in their Awake to reach those shops.
 */
using UnityEngine;

public class ShopCanvas : MonoBehaviour
{
    public GameObject Ball;
    public GameObject Sling;

    public GameObject coinPanel;

    private static ShopCanvas instance;

    public static ShopCanvas Instance
    {
        get
        {
            if (!instance)
            {
                instance = new ShopCanvas();
            }
            return instance;
        }
    }

    private ShopCanvas() { }
    private void Awake()
    {
        // The first canvas persists across scenes. A later duplicate is removed at once, so it
        // does not run Start and build a second set of items.
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// 打开商店
    /// </summary>
    /// <param name="index">0 为弹弓商店  1 为小球商店</param>
    public void OpenShop(int index)
    {
        // Only index 1 opens the ball shop, and any other value opens the sling shop.
        if (index==1)
        {
            Ball.SetActive(true);
            Sling.SetActive(false);
        }
        else
        {
            Ball.SetActive(false);
            Sling.SetActive(true);
        }
        
        coinPanel.SetActive(true);
    }


    public void CloseShop()
    {
        Ball.SetActive(false);
        Sling.SetActive(false);

        coinPanel.SetActive(false);
    }
    void Start()
    {
        //创建子物体
        Ball.GetComponent<PopShop>().CreatShop();
        // Both shops build their items here. PopShop code that indexes skinItems expects this to
        // have run first.
        Sling.GetComponent<PopShop>().CreatShop();
    }

    
}
