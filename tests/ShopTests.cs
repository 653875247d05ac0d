/*
 * Tests for the ball and sling skin shops in the GamePlay scene. Each test builds a Game, drives
 * it with text commands such as wait, click and send, and then checks saved values, UI state and
 * sprite names. The Item and Unlocked helpers find a grid cell by its one-based position and count
 * the unlocked items in a shop. Stored selections are zero-based, so grid cell 3 is saved as 2.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Builds a path such as "Ball" and 3 into "BallGrid/3", so the number is the cell's one-based
    /// place in that grid.
    /// </summary>
    static SkinItem Item(string type, int number)
    {
        return Game.Get<SkinItem>(type + "Grid/" + number);
    }

    /// <summary>
    /// Counts isUnlock across the named PopShop's skinItems, so the result includes the item that
    /// starts unlocked.
    /// </summary>
    static int Unlocked(string type)
    {
        return Game.Get<PopShop>(type).skinItems.Count(i => i.isUnlock);
    }

    [Fact]
    public void OneShopBuildsItsItemsWithTheFirstUnlockedAndSelected()
    {
        var game = new Game("GamePlay");
        game.Do("wait 0.1");
        Assert.Equal(12, Game.Get("BallGrid").transform.childCount);
        Assert.Equal(27, Game.Get("SlingGrid").transform.childCount);
        SkinItem first = Item("Ball", 1), second = Item("Ball", 2);
        Assert.True(first.isUnlock && first.select.gameObject.activeSelf && first.curImage.gameObject.activeSelf);
        Assert.False(first.locked.gameObject.activeSelf);
        Assert.True(second.locked.gameObject.activeSelf);
        Assert.False(second.curImage.gameObject.activeSelf || second.select.gameObject.activeSelf);
        Assert.Equal("Sling/27", Item("Sling", 27).curImage.overrideSprite.name);
        // Reloading the scene must not add a second ShopCanvas or refill the grid, so the grid
        // still holds 12 cells afterwards.
        SceneManager.LoadScene("GamePlay");
        game.Do("wait 0.1");
        Assert.Single(Engine.Objects, o => o.name == "ShopCanvas");
        Assert.Equal(12, Game.Get("BallGrid").transform.childCount);
    }

    [Fact]
    public void OpenShopShowsOneShopAndCloseShopHidesAll()
    {
        var game = new Game("GamePlay");
        game.Do("click btnBallShop");
        Assert.True(Game.Get("Ball").activeSelf && Game.Get("CoinPanel").activeSelf);
        Assert.False(Game.Get("Sling").activeSelf);
        game.Do("click btnSlingShop");
        Assert.True(Game.Get("Sling").activeSelf && Game.Get("CoinPanel").activeSelf);
        Assert.False(Game.Get("Ball").activeSelf);
        game.Do("click btnCloseShop");
        Assert.False(Game.Get("Sling").activeSelf || Game.Get("Ball").activeSelf || Game.Get("CoinPanel").activeSelf);
    }

    [Fact]
    public void SelectingAnUnlockedItemMovesTheMarkAndDressesTheSling()
    {
        // The second argument gives saved values as key=value pairs joined by semicolons, here
        // unlocking ball 3 and sling 5 in advance.
        var game = new Game("GamePlay", "SkinItemKeyBall3=1;SkinItemKeySling5=1");
        // Cell 2 is still locked, so clicking it leaves the saved selection at 0, the first item.
        game.Do("wait 0.1", "click BallGrid/2/CurImage");
        Assert.Equal(0, Game.Pref("KeyCurSelectBall"));
        // Cell 3 is stored as index 2, and the same choice also changes the sprite on the sling's
        // ball.
        Assert.Contains("BallCanvas.CurSelect===2", game.Do("click BallGrid/3/CurImage"));
        Assert.False(Item("Ball", 1).select.gameObject.activeSelf);
        Assert.True(Item("Ball", 3).select.gameObject.activeSelf);
        Assert.Equal(2, Game.Pref("KeyCurSelectBall"));
        Assert.Equal("Ball/3", Game.Get<SpriteRenderer>("SlingBall").sprite.name);
        game.Do("click SlingGrid/5/CurImage");
        Assert.Equal(4, Game.Pref("KeyCurSelectSling"));
        Assert.Equal("Sling/5", Game.Get<SpriteRenderer>("Patch").sprite.name);
    }

    [Fact]
    public void CoinsUnlockARandomItemOrShowATipWhenShort()
    {
        var game = new Game("GamePlay");
        // From the default starting coins, one purchase unlocks a second ball and spends the
        // balance down to 0.
        game.Do("wait 0.1", "click BallCoin");
        Assert.Equal(2, Unlocked("Ball"));
        Assert.Equal(0, Game.Pref("ShopCoins"));
        Assert.Equal("0", Game.Get<Text>("Coins").text);
        game.Do("click BallCoin");
        Assert.Equal(2, Unlocked("Ball"));
        // With no coins left, a second click unlocks nothing and shows a tip instead.
        Assert.Equal("金币不足", Game.Get<Text>("TIP(Clone)/Text").text);
        // The tip is destroyed within 0.7 seconds.
        game.Do("wait 0.7");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "TIP(Clone)");
    }

    [Fact]
    public void NothingIsTakenOnceAllAreUnlocked()
    {
        var game = new Game("GamePlay", string.Join(";", Enumerable.Range(1, 12).Select(i => "SkinItemKeyBall" + i + "=1")));
        Assert.Contains("全部解锁", game.Do("wait 0.1", "click BallCoin"));
        Assert.Equal(200, ShopCoins.GetCurCoin());
    }

    [Fact]
    public void AdUnlocksComeWithTheRewardOrAtOnceWithoutTheAdType()
    {
        var game = new Game("GamePlay");
        // With the default SDK type, the ad click does not unlock anything at once, so the count
        // stays at 1. After m_SDKType is set to NONE, the click unlocks directly.
        game.Do("wait 0.1", "click SlingAd");
        Assert.Equal(1, Unlocked("Sling"));
        SDKManager.Instance.m_SDKType = SDKType.NONE;
        game.Do("click SlingAd");
        Assert.Equal(2, Unlocked("Sling"));
    }

    [Fact]
    public void VictoryProgressUnlocksASlingSkinAtAHundred()
    {
        var game = new Game("GamePlay");
        // Each OnCreat adds 20 percent, so four calls reach 80% and a fifth reaches 100%.
        game.Do("wait 0.1", "send VicRewardPanel OnCreat", "send VicRewardPanel OnCreat", "send VicRewardPanel OnCreat", "send VicRewardPanel OnCreat");
        Assert.Equal("80%", Game.Get<Text>("Progress").text);
        Assert.True(Game.Get("Mask").activeSelf);
        game.Do("send VicRewardPanel OnCreat");
        Assert.Equal("100%", Game.Get<Text>("Progress").text);
        // Reaching 100 saves the progress as 0 and unlocks one random sling.
        Assert.Equal(0, Game.Pref("VicRewardProgress"));
        Assert.Equal(2, Unlocked("Sling"));
        Assert.False(Game.Get("Mask").activeSelf || Game.Get("ClaimButton").activeSelf);
        // Skip(1) leaves out the first sling, which starts unlocked, so the single unlocked item
        // left is the reward.
        SkinItem won = Game.Get<PopShop>("Sling").skinItems.Skip(1).Single(i => i.isUnlock);
        Assert.Equal("Sling/" + won.curIndex, Game.Get<Image>("RewardImage").sprite.name);
        // Claiming unlocks one more sling, raising the count to 3, and the progress text changes.
        game.Do("send VicRewardPanel OnClaim");
        Assert.Equal(3, Unlocked("Sling"));
        Assert.Equal("完成", Game.Get<Text>("Progress").text);
    }

    [Fact]
    public void AllSlingsUnlockedTheRewardCapsAtAHundredAndShowsTheMask()
    {
        // Starting at 90, one more 20 would reach 110, but the saved value is capped at 100
        // because every sling is already unlocked.
        var game = new Game("GamePlay", "VicRewardProgress=90;" + string.Join(";", Enumerable.Range(1, 27).Select(i => "SkinItemKeySling" + i + "=1")));
        game.Do("wait 0.1", "send VicRewardPanel OnCreat");
        Assert.Equal(100, Game.Pref("VicRewardProgress"));
        Assert.Equal("完成", Game.Get<Text>("Progress").text);
        Assert.True(Game.Get("Mask").activeSelf);
        Assert.False(Game.Get("RewardImage").activeSelf);
        Assert.Contains("全部解锁", game.Do("click ClaimButton", "send VicRewardPanel OnClaim"));
    }

    [Fact]
    public void TheSlingShowsTheSavedSkinsAndATestBall()
    {
        // Saved indices are zero-based, so sling 4 shows "Sling/5" and ball 2 shows "Ball/3".
        var game = new Game("GamePlay", "KeyCurSelectSling=4;KeyCurSelectBall=2");
        Assert.Equal("Sling/5", Game.Get<SpriteRenderer>("Patch").sprite.name);
        Assert.Equal("Ball/3", Game.Get<SpriteRenderer>("SlingBall").sprite.name);
        // TestUseBall takes a zero-based index too, so 5 shows "Ball/6".
        game.Do("send Slingshot TestUseBall 5");
        Assert.Equal("Ball/6", Game.Get<SpriteRenderer>("SlingBall").sprite.name);
    }
}
