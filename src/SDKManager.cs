/*
 * Wraps a native Android ad and login layer for Unity and keeps one instance of itself across
 * scenes. Awake decides whether the SDK is active (Hide). Start reads the channel name and
 * preloads fullscreen, interstitial and reward slots for that channel, then usually shows a
 * banner. Every wrapper returns early when Hide is set, so the game runs without ads off Android.
 * Rewarded actions go through OnADClick, which stores one callback. UnityCallBack runs that
 * callback once, either right away or when the native side reports a click on slot 101. Banner
 * refresh, close and ad-close events share the m_time timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Render;
using System.Runtime.InteropServices;


public enum SDKType { BS, AD, NONE }
//控制广告
public class SDKManager : MonoBehaviour
{
    private static SDKManager instance;
    /// <summary>
    /// These are the Unity player Java class and its current activity. They are set only in Awake
    /// when Hide is false, and every native call goes through ao.
    /// </summary>
    private AndroidJavaClass ac;
    private AndroidJavaObject ao;
    [SerializeField]
    public SDKType m_SDKType;                   //当前SDK类型
    [SerializeField]
    private bool UpdateToQuit = false;          //检测退出键
    [SerializeField]
    private float UpdateShowBannerTime = 0f;   //Banner刷新时间
    [HideInInspector]
    private float m_time;       //Banner使用
    [SerializeField]
    private bool IsUpdateShowBanner = false;       //Banner是否刷新
    /// <summary>
    /// The field below is true off Android or when m_SDKType is not AD. Each wrapper then returns
    /// false, "Null" or nothing instead of touching ao.
    /// </summary>
    [HideInInspector]
    private bool Hide;      //SDK总开关
    [HideInInspector]
    public string Chanel;
    /// <summary>
    /// Start sets this for every channel except one containing "oppo". It turns ID 1 requests into
    /// fullscreen video and makes the Escape key quit directly for most channels.
    /// </summary>
    private bool cps;       //是否打开CPS广告
    private SDKManager() { }
    /// <summary>
    /// If no instance exists, a new GameObject is created. Its m_SDKType keeps the default BS, so
    /// its Awake sets Hide and no native call is made.
    /// </summary>
    public static SDKManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("SDKManager").AddComponent<SDKManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // The first instance is kept across scene loads, and any later copy in a scene destroys
        // its own GameObject.
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            gameObject.name = "SDKManager";
        }
        else
        {
            Destroy(gameObject);
        }

        if (Application.platform != RuntimePlatform.Android || m_SDKType != SDKType.AD)
        {
            Hide = true;
        }
        if (Hide)
        {
            return;
        }
        // The activity handle is fetched once here and reused for the lifetime of the manager.
        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");

        if (ao == null)
        {
            Debug.LogError("Current AndroidJavaObject is null");
        }
    }

    void Update()
    {
        if (IsUpdateShowBanner)
        {
            UpdateShowBanner();
        }
        if (UpdateToQuit)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                Quit_UnityByType();
        }
    }
    void Start()
    {
        if (Hide)
        {
            return;
        }
        //获取渠道
        Chanel = GetChanel();
        // Channels containing "oppo" preload no slots and start no banner, and cps stays false.
        if (Chanel.Contains("oppo"))
        {
        }
        else
        {
            cps = true;

            // Branch order matters for the substring checks. "2345" is tested with Contains, while
            // "233" and "233_2" must match exactly.
            if (Chanel.Contains("2345"))
            {

                UInitFullScreenVideo("mix_full", "FULL_SLOT_ID_A", 1, 2);//强插竖屏插图广告位
                UInitInterstitialAd("mix_2", "INTERSTITIAL_SLOT_ID_A", 2, 2);	//强插网络视频广告位
                UInitReward("mix_reward", "REWARD_SLOT_ID_A", 101, 2);	//激励网络视频广告位
                StartCoroutine(ShowBanner());//banner广告位

            }
            else if (Chanel.Equals("233"))
            {

                // For each channel, the three preload calls differ only in their slot ids. The
                // reward slot always uses param 101, which matches OnADClick and the callbacks
                // below.
                UInitFullScreenVideo("mix_full", "FULL_SLOT_ID_B", 1, 2);//强插竖屏插图广告位
                UInitInterstitialAd("mix_2", "INTERSTITIAL_SLOT_ID_B", 2, 2);	//强插网络视频广告位
                UInitReward("mix_reward", "REWARD_SLOT_ID_B", 101, 2);	//激励网络视频广告位
                StartCoroutine(ShowBanner());//banner广告位

            }
            else if (Chanel.Equals("233_2"))
            {
                // This channel preloads the same three slots but never starts the banner
                // coroutine.
                UInitFullScreenVideo("mix_full", "FULL_SLOT_ID_C", 1, 2);//强插竖屏插图广告位
                UInitInterstitialAd("mix_2", "INTERSTITIAL_SLOT_ID_C", 2, 2);	//强插网络视频广告位
                UInitReward("mix_reward", "REWARD_SLOT_ID_C", 101, 2);	//激励网络视频广告位
            }
            else if (Chanel.Contains("爱奇艺"))
            {
                UInitFullScreenVideo("mix_full", "FULL_SLOT_ID_D", 1, 2);//强插竖屏插图广告位
                UInitInterstitialAd("mix_2", "INTERSTITIAL_SLOT_ID_D", 2, 2);	//强插网络视频广告位
                UInitReward("mix_reward", "REWARD_SLOT_ID_D", 101, 2);	//激励网络视频广告位
                StartCoroutine(ShowBanner());//banner广告位

            }
            else if (Chanel.Contains("海信"))
            {
                UInitFullScreenVideo("mix_full", "FULL_SLOT_ID_E", 1, 2);//强插竖屏插图广告位
                UInitInterstitialAd("mix_2", "INTERSTITIAL_SLOT_ID_E", 2, 2);	//强插网络视频广告位
                UInitReward("mix_reward", "REWARD_SLOT_ID_E", 101, 2);	//激励网络视频广告位
                StartCoroutine(ShowBanner());//banner广告位

            }
            else
            {
                UInitFullScreenVideo("mix_full", "FULL_SLOT_ID_F", 1, 2);//强插竖屏插图广告位
                UInitInterstitialAd("mix_2", "INTERSTITIAL_SLOT_ID_F", 2, 2);	//强插网络视频广告位
                UInitReward("mix_reward", "REWARD_SLOT_ID_F", 101, 2);	//激励网络视频广告位
                StartCoroutine(ShowBanner());//banner广告位
            }

        }

    }

    //API 插屏广告是否隐藏
    public bool InterstitialAdHide(int param)
    {
        // When the SDK is hidden, every query reports the ad as not hidden (false).
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isInterstitialAdHide", param);
    }

    //API 插屏广告是否隐藏 2
    public bool InterstitialAdHide2(string adId, int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isInterstitialAdHide2", adId, param);
    }


    //原生插屏广告是否隐藏
    public bool isNativeInterstitialAdHide(int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isNativeInterstitialAdHide", param);
    }

    //原生插屏广告是否隐藏
    public bool isNativeInterstitialAdHide2(string adId, int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isNativeInterstitialAdHide2", adId, param);
    }

    //激励广告是否隐藏
    public bool isRewardHide(int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isRewardHide", param);
    }

    //获取渠道
    public string GetChanel()
    {
        // Returns the literal "Null" while hidden, so callers get a non-null string to test.
        if (Hide)
        {
            return "Null";
        }
        return ao.Call<string>("UChannel");
    }

    //API 插屏广告加载（不传安卓上下文）
    private void UInitInterstitialAd(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        // Each preload wrapper passes the activity itself as the first argument, followed by the
        // slot id, the open id, a numeric param and a limit.
        ao.Call("UInitInterstitialAd", ao, adId, openId, param, limit);
    }

    //API 插屏广告加载（不传安卓上下文） 2
    private void UInitInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitInterstitialAd2", ao, adId, openId, param, limit);
    }

    //API 原生插屏广告加载（不传安卓上下文）
    private void UInitNativeInterstitialAd(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeInterstitialAd", ao, adId, openId, param, limit);
    }

    //API 原生插屏广告加载（不传安卓上下文） 2
    private void UInitNativeInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeInterstitialAd2", ao, adId, openId, param, limit);
    }

    //API 原生插屏广告加载（不传安卓上下文） 3
    private void UInitMultipleNativeInterstitialAd(string[] adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitMultipleNativeInterstitialAd", ao, adId, openId, param, limit);
    }

    //用于屏蔽插屏点击
    private void initInterstitialAd2_Over(string adId)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("initInterstitialAd2_Over", adId);
    }

    //API 全屏广告
    private void UInitFullScreenVideo(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitFullScreenVideo", ao, adId, openId, param, limit);
    }

    //API 激励广告加载
    private void UInitReward(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitReward", ao, adId, openId, param, limit);
    }

    #region
    //API Banner加载（不传安卓上下文）
    private void UInitBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitBanner", ao, adId, openId, gravity, limit);
    }
    //API Banner关闭, 当cps强制关闭banner时，adview仍显示，则调用此接口关闭
    private void UCloseBanner()
    {
        if (Hide)
        {
            return;
        }
        // Closes the banner on the native side. ActiveBanner(false) uses this.
        ao.Call("UCloseBanner");
    }


    //API 原生/模板banner加载（不传安卓上下文）
    private void UInitNativeTempletBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeTempletBanner", ao, adId, openId, gravity, limit);
    }

    //API 原生/模板banner加载（不传安卓上下文）
    private void UInitNativeBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeBanner", ao, adId, openId, gravity, limit);
    }
    #endregion

    //API 跳转广告
    private void UJump2Market()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UJump2Market");
    }

    //开屏广告
    public void UShowSplashAd()
    {
        if (Hide)
        {
            return;
        }

        ao.Call("UShowSplashAd");
    }

    //轻松桌面
    public void UPopularize()
    {
        if (Hide)
        {
            return;
        }

        ao.Call("UPopularize");
    }


    //链接模版
    public void UNativeLink()
    {
        if (Hide)
        {
            return;
        }

        ao.Call("UNativeLink", ao);
    }

    //显示toast
    private void ShowToast(string msg)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("showToast", msg);
    }

    //登录
    public void ULogin(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }

        // hasParm chooses between the native overload with no arguments and the one that takes the
        // activity. UVerifiedInfo and ULeisure follow the same pattern.
        if (!hasParm)
        {
            ao.Call("ULogin");
        }
        else
        {
            ao.Call("ULogin", ao);
        }
    }

    //实名校验
    public void UVerifiedInfo(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }

        if (!hasParm)
        {
            ao.Call("UVerifiedInfo");
        }
        else
        {
            ao.Call("UVerifiedInfo", ao);
        }
    }

    //休闲界面
    public void ULeisure(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }

        if (!hasParm)
        {
            ao.Call("ULeisure");
        }
        else
        {
            ao.Call("ULeisure", ao);
        }
    }

    //展示广告
    private void ShowAd(ADType AD_TYPE, int Parm = 0, string ADID = "")
    {
        if (Hide)
        {
            return;
        }

        // Maps each ADType to its native show method. The interstitial, reward and fullscreen
        // cases pass Parm, the NORMAL_2 and NATIVE_2 cases also pass ADID, and the banner cases
        // pass no arguments.
        switch (AD_TYPE)
        {
            case ADType.NORMAL_1:

                ao.Call("UShowInterstitialAd", Parm);
                break;
            case ADType.NORMAL_2:

                ao.Call("UShowInterstitialAd2", ADID, Parm);
                break;
            case ADType.NATIVE_1:

                ao.Call("UShowNativeInterstitialAd", Parm);
                break;
            case ADType.NATIVE_2:

                ao.Call("UShowNativeInterstitialAd2", ADID, Parm);
                break;
            case ADType.NATIVE_MUL:

                ao.Call("UShowMultipleNativeInterstitialAd", Parm);
                break;
            case ADType.BANNER:

                ao.Call("UShowBanner");
                break;
            case ADType.BANNER_NATIVE:

                ao.Call("UShowNativeBanner");
                break;
            case ADType.BANNER_TEMPLET:

                ao.Call("UShowNativeTempletBanner");
                break;
            case ADType.REWARD:

                ao.Call("UShowReward", Parm);
                break;

            case ADType.FULLSCREENVIDEO:

                ao.Call("UShowFullScreenVideo", Parm);
                break;

            default:

                break;
        }
    }
    #region

    //统一调用方法
    /// <summary>
    /// 统一调用方法广告接口
    /// </summary>
    /// <param name="Sort">广告类型</param>
    /// <param name="ID">ID</param>
    public void AdShowRequest_Unity(ADSort Sort, int ID = 0, string AD_ID = "")
    {
        // The log line prints before the Hide check, so requests are visible even when no ad is
        // shown.
        print("AdShowRequest_Unity");
        if (Hide)
        {
            return;
        }

        //如果是 cps则 一定插页 或者激励
        if (cps && ID == 1)
        {
            // With cps set, any request with ID 1 becomes fullscreen video whatever Sort was asked
            // for. Reward requests from OnADClick use 101, so they are not affected.
            Sort = ADSort.FULLSCREENVIDEO;
        }

        // Only the BANNER, IMAGE, REWARD and FULLSCREENVIDEO sorts are handled, and any other sort
        // is logged as an error.
        switch (Sort)
        {

            case ADSort.BANNER:

                ShowAd(ADType.BANNER);

                break;
            case ADSort.IMAGE:

                ShowAd(ADType.NORMAL_1, ID);

                break;

            case ADSort.REWARD:

                ShowAd(ADType.REWARD, ID);

                break;

            case ADSort.FULLSCREENVIDEO:

                ShowAd(ADType.FULLSCREENVIDEO, ID);

                break;


            default:
                Debug.LogError("This Sort is Undefine :" + Sort.ToString());
                break;
        }
    }

    //用于调用广告 项目中用 paramNum 101
    public void OnADClick(Action value)
    {
        // Only one callback is held at a time, so a second call before the ad finishes replaces
        // the first.
        curAction = value;
        // In the Editor or with type BS, the callback runs at once with no ad. With type AD off
        // Android, Hide makes the request return, so the callback is not run here.
        if (m_SDKType == SDKType.AD)
        {
            AdShowRequest_Unity(ADSort.REWARD, 101);
        }
        else
        {
            UnityCallBack();
        }
    }

    /// <summary>
    /// 协程 time 秒后请求广告
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowBanner(float time = 1.5f)
    {
        // Waits 1.5 seconds by default before the first banner request.
        yield return new WaitForSeconds(time);
        //请求广告
        AdShowRequest_Unity(ADSort.BANNER);
    }

    /// <summary>
    /// 刷新Banner
    /// </summary>
    void UpdateShowBanner()
    {
        // For example, with UpdateShowBannerTime set to 30, a banner is requested about every 30
        // seconds. With the default of 0, a request is made every frame.
        m_time += Time.deltaTime;
        if (m_time >= UpdateShowBannerTime)
        {
            //请求广告
            AdShowRequest_Unity(ADSort.BANNER);
            m_time = 0;
        }
    }

    //控制Banner是否显示
    public void ActiveBanner(bool open)
    {
        // Both branches reset m_time, so the refresh timer restarts from the moment the banner is
        // toggled.
        if (open)
        {
            m_time = 0;
            AdShowRequest_Unity(ADSort.BANNER);
        }
        else
        {
            m_time = 0;
            UCloseBanner();
        }
    }

    //退出游戏[UE3D调用]
    public void Quit_Unity()
    {
        print("SDKQuit");
        // Gets its own activity handle instead of using ao. Both handles are disposed when the
        // using blocks end.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (obj != null)
            {
                obj.Call("UQuitGame", obj);
            }
        }
    }

    //退出游戏
    public void Quit_UnityByType()
    {
        // cps is false while hidden, so Chanel is not read in that case. A cps channel other than
        // the one containing 爱奇艺 quits through Unity.
        if (cps && !Chanel.Contains("爱奇艺"))
        {
            Application.Quit(); return;
        }
        // With type BS the game quits through Unity, and with any other type it asks the native
        // side to quit.
        if (m_SDKType == SDKType.BS)
        {
            Application.Quit();
        }
        else
        {
            Quit_Unity();
        }
    }

    //广告准备好回调
    void onAdReady(object obj)
    {

    }

    //广告关闭回调
    void onAdClose(object obj)
    {
        string str = string.Empty;

        // Payloads arrive as strings. A null payload is ignored.
        if (obj == null) return;

        str = obj as string;

        // When reward slot 101 closes, the banner refresh timer restarts.
        switch (str)
        {
            case "101":
                m_time = 0;
                break;
        }
    }

    //广告展示回调
    void onAdShow(object obj)
    {
    }

    //广告失败回调
    void onAdFailed(object obj)
    {
    }

    //广告点击回调
    void onAdClick(object obj)
    {

        string str = string.Empty;

        if (obj == null) return;
        str = obj as string;

        // A click on reward slot 101 grants the reward that OnADClick stored.
        switch (str)
        {
            case "101":

                UnityCallBack();
                break;

            default:
                break;
        }
    }

    //app内显示弹窗
    void onShowMsg(object obj)
    {
        string str = string.Empty;

        if (obj == null) return;
        str = obj as string;

        // The expected format is "id_flag". For example, "101_0" shows a toast, while "101_1" and
        // "101" do nothing.
        string[] str1 = str.Split('_');
        if (str1.Length != 2)
        {
            return;
        }
        if (str1[1] == "1")
        {
            return;
        }

        switch (str1[0])
        {
            case "101":
                ShowToast("资源未准备好");
                break;

            default:
                break;
        }

    }

    //广告回调
    void UnityCallBack()
    {
        // Runs the stored action, then clears it so the same reward is not granted twice.
        if (curAction != null)
        {
            curAction();
        }

        curAction = null;
    }
    Action curAction;
    #endregion
}
