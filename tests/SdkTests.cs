/*
 * Checks SDKManager: with no channel it stays a single hidden object, reports channel Null and
 * prints no android calls. Given a channel, each android call it makes is printed, so the tests
 * read ad setup, banner timing, request routing, reward unlocks, toasts and how Escape quits from
 * the output, with Engine.Quit telling whether the app itself quit.
 */
using System.Linq;
using Render;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SdkTests
{
    [Fact]
    public void OffAndroidOneHiddenSdkManagerOutlivesLoads()
    {
        var game = new Game("GamePlay");
        // Loading GamePlay again and sending messages still leaves one SDKManager and no SDK
        // object, and the ad click unlocks nothing beyond the first skin.
        SceneManager.LoadScene("GamePlay");
        game.Do("wait 2", "send SDKManager ULogin", "click BallAd");
        Assert.Single(Engine.Objects, o => o.name == "SDKManager" && o.GetComponent<SDKManager>());
        Assert.DoesNotContain(Engine.Objects, o => o.name == "SDK");
        Assert.DoesNotContain("android", game.Output);
        Assert.Equal("Null", SDKManager.Instance.GetChanel());
        Assert.False(SDKManager.Instance.isRewardHide(1));
        Assert.Equal(1, Game.Get<PopShop>("Ball").skinItems.Count(i => i.isUnlock));
    }

    [Fact]
    public void AnInstanceAskedForBeforeAnyAwakeIsOneWorkingHiddenManager()
    {
        new Game("MainMenu");
        Assert.Equal("Null", SDKManager.Instance.GetChanel());
        // Asking for Instance in a scene without a manager yields a working object that can also
        // be found by name.
        Assert.Same(SDKManager.Instance, Game.Get<SDKManager>("SDKManager"));
    }

    /// <summary>
    /// Each row gives a channel, the slot letter its full-screen, interstitial and reward setup
    /// should use (null for no setup), and whether a banner shows; the three kinds use ids 1, 2 and
    /// 101.
    /// </summary>
    [Theory]
    [InlineData("oppo", null, false)]
    [InlineData("2345", "A", true)]
    [InlineData("233", "B", true)]
    [InlineData("233_2", "C", false)]
    [InlineData("爱奇艺", "D", true)]
    [InlineData("海信", "E", true)]
    [InlineData("vivo", "F", true)]
    public void EachChannelSetsUpItsAdsAndBanner(string channel, string slot, bool banner)
    {
        var game = new Game("GamePlay", "", channel);
        Assert.Equal(slot != null, game.Output.Contains("android UInitFullScreenVideo activity mix_full FULL_SLOT_ID_" + slot + " 1 2\n"
            + "android UInitInterstitialAd activity mix_2 INTERSTITIAL_SLOT_ID_" + slot + " 2 2\n"
            + "android UInitReward activity mix_reward REWARD_SLOT_ID_" + slot + " 101 2"));
        // The banner, where the channel has one, shows between 1.4 and 1.6 s after start.
        Assert.DoesNotContain("UShowBanner", game.Do("wait 1.4"));
        Assert.Equal(banner, game.Do("wait 0.2").Contains("android UShowBanner"));
    }

    [Fact]
    public void TheBannerComesBackEveryThirtySecondsFromItsLastReset()
    {
        var game = new Game("GamePlay", "", "2345");
        // ActiveBanner true shows the banner and false closes it; closing reward ad 101 restarts
        // the 30 s count, so nothing shows for 29.9 s and the banner is back by 30.1 s.
        Assert.Contains("android UShowBanner", game.Do("wait 20", "send SDKManager ActiveBanner true"));
        Assert.Contains("android UCloseBanner", game.Do("wait 20", "send SDKManager ActiveBanner false"));
        Assert.DoesNotContain("UShowBanner", game.Do("wait 20", "send SDKManager onAdClose 101", "wait 29.9"));
        Assert.Contains("android UShowBanner", game.Do("wait 0.2"));
    }

    [Fact]
    public void RequestsRouteBySortAndCpsTurnsIdOneFullScreen()
    {
        var game = new Game("GamePlay", "", "2345");
        game.Do("wait 2");
        // On this channel id 1 as IMAGE goes to full-screen video, id 2 to interstitial and REWARD
        // to reward; on another channel id 1 stays an interstitial.
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 2);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.REWARD, 3);
        Assert.Contains("android UShowFullScreenVideo 1\nAdShowRequest_Unity\nandroid UShowInterstitialAd 2\nAdShowRequest_Unity\nandroid UShowReward 3", game.Output);
        game = new Game("GamePlay", "", "oppo");
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1);
        Assert.Contains("android UShowInterstitialAd 1", game.Output);
    }

    [Fact]
    public void TheRewardAdUnlocksOnlyOnItsOwnClick()
    {
        var game = new Game("GamePlay", "", "2345");
        // BallAd asks for reward 101; a click message for 102 unlocks nothing, and two for 101
        // unlock just one more skin.
        Assert.Contains("android UShowReward 101", game.Do("wait 0.1", "click BallAd", "send SDKManager onAdClick 102"));
        Assert.Equal(1, Game.Get<PopShop>("Ball").skinItems.Count(i => i.isUnlock));
        game.Do("send SDKManager onAdClick 101", "send SDKManager onAdClick 101");
        Assert.Equal(2, Game.Get<PopShop>("Ball").skinItems.Count(i => i.isUnlock));
    }

    [Fact]
    public void OnlyAnUnreadyRewardMessageShowsAToast()
    {
        var game = new Game("GamePlay", "", "2345");
        // Only 101_0, the reward id with status 0, gives a toast; 101_1, a bare 101 and 102_0 do
        // not.
        Assert.DoesNotContain("showToast", game.Do("send SDKManager onShowMsg 101_1", "send SDKManager onShowMsg 101", "send SDKManager onShowMsg 102_0"));
        Assert.Contains("android showToast 资源未准备好", game.Do("send SDKManager onShowMsg 101_0"));
    }

    /// <summary>
    /// Each row names a channel, an SDK type and the expected output: "quit" marks a plain quit
    /// that sets Engine.Quit, the other row expects UQuitGame on Android instead.
    /// </summary>
    [Theory]
    [InlineData("2345", SDKType.AD, "quit")]
    [InlineData("爱奇艺", SDKType.AD, "android UQuitGame activity")]
    [InlineData("爱奇艺", SDKType.BS, "quit")]
    public void EscapeQuitsTheWayTheChannelAndTypeSay(string channel, SDKType type, string quit)
    {
        var game = new Game("GamePlay", "", channel);
        SDKManager.Instance.m_SDKType = type;
        string escape = game.Do("key Escape");
        Assert.Contains(quit, escape);
        Assert.Equal(quit == "quit", Engine.Quit);
    }

    [Fact]
    public void OffAndroidEscapeDoesNotQuit()
    {
        var game = new Game("GamePlay");
        // Without a channel Escape leaves Engine.Quit false.
        game.Do("key Escape");
        Assert.False(Engine.Quit);
    }
}
