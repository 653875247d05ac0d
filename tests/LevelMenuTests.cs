/*
 * Checks the level selection and level menu scenes: which level balls are open for the saved
 * prefs, how the camera glides to a block of levels and pages between blocks, and how tapping an
 * open ball plays out before its level loads. Each test builds a new Game, which writes the prefs
 * file afresh from its second argument, so saved levels do not carry from one test to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMenuTests
{
    /// <summary>
    /// A level counts as open only when all five checks agree: collider on, dynamic body, white
    /// tint, label drawn and lock hidden. A locked ball is expected to be kinematic, greyed to 0.6
    /// at 0.8 alpha, and to show its lock.
    /// </summary>
    static void AssertOpen(int level, bool open)
    {
        GameObject ball = Game.Get(level + "/LevelBall");
        Assert.Equal(open, ball.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(open ? RigidbodyType2D.Dynamic : RigidbodyType2D.Kinematic, ball.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(open ? Color.white : new Color(0.6f, 0.6f, 0.6f, 0.8f), ball.GetComponent<SpriteRenderer>().color);
        Assert.Equal(open, Game.Get<MeshRenderer>(level + "/LevelBall/Label").enabled);
        Assert.Equal(!open, Game.Get(level + "/LevelBall/Lock").activeSelf);
    }

    [Fact]
    public void LevelBallsAreOpenWhereTheirLevelIsSaved()
    {
        new Game("LevelSelection", "Level 3=1");
        // Only level 3 is saved, yet level 1 reads back as 1, so the scene is expected to open the
        // first level by itself.
        Assert.Equal(1, Game.Pref("Level 1"));
        AssertOpen(1, true);
        AssertOpen(2, false);
        AssertOpen(3, true);
        // Ball 42 checks the label setup: its own number as text, font size 300, drawn at sorting
        // order 2.
        TextMesh label = Game.Get<TextMesh>("42/LevelBall/Label");
        Assert.Equal("42", label.text);
        Assert.Equal(300, label.fontSize);
        Assert.Equal(2, Game.Get<MeshRenderer>("42/LevelBall/Label").sortingOrder);
    }

    [Fact]
    public void TheCameraGlidesToTheBlockOfTheHighestOpenLevel()
    {
        // Levels 21 and 41 are saved, so the highest open level is 41; after one second the camera
        // should rest over block 41-50, 10 units back on z, and stop moving.
        var game = new Game("LevelMenu", "Level 21=1;Level 41=1");
        Assert.True(Object.FindObjectOfType<LevelSelection>().moving);
        game.Do("wait 1");
        Assert.Equal(Game.Get("41-50").transform.position + new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.False(Object.FindObjectOfType<LevelSelection>().moving);
    }

    [Fact]
    public void PageButtonsMoveTheCameraOnceItHasStopped()
    {
        var game = new Game("LevelMenu", "Level 11=1");
        // This first right click lands while the camera is still gliding, so no swipe is expected.
        Assert.DoesNotContain("Swipe", game.Do("click btnRight"));
        game.Do("wait 1");
        // Two quick left clicks yield only one swipe, so a press made while a page move is running
        // is ignored.
        string swipe = game.Do("click btnLeft", "click btnLeft", "wait 0.5");
        Assert.Equal(1, Game.Count(swipe, "sound Swipe"));
        Assert.Equal(0, Camera.main.transform.position.x, 3);
        Assert.DoesNotContain("Swipe", game.Do("click btnLeft"));
        game.Do("click btnRight", "wait 0.5", "click btnRight", "wait 0.5", "click btnRight", "wait 0.5", "click btnRight", "wait 0.5", "click btnRight", "wait 0.5");
        // Five pages right from x 0 end at 28.125, a step of 5.625 each; a sixth right press at
        // that edge plays no swipe.
        Assert.Equal(28.125f, Camera.main.transform.position.x, 3);
        Assert.DoesNotContain("Swipe", game.Do("click btnRight"));
    }

    [Fact]
    public void TappingAnOpenLevelBallLoadsItsLevel()
    {
        var game = new Game("LevelMenu");
        // A tap at x 1.2 makes no sound; the tap at -1.2 hits level 1, plays both sounds in order,
        // frees hand 1 and fades the ball and its label below half alpha.
        Assert.DoesNotContain("sound", game.Do("tap 1.2 3.2"));
        Assert.Contains("sound CompSound1\nsound ButtonTap", game.Do("tap -1.2 3.2", "wait 0.5"));
        Assert.Equal(RigidbodyType2D.Dynamic, Game.Get<Rigidbody2D>("1/Hand1").bodyType);
        Assert.True(Game.Get<SpriteRenderer>("1/LevelBall").color.a < 0.5f);
        Assert.True(Game.Get<TextMesh>("1/LevelBall/Label").color.a < 0.5f);
        string smoke = game.Do("wait 0.6");
        Assert.Contains("anim Smoke SmokeIn", smoke);
        Assert.DoesNotContain("scene", smoke);
        // Smoke in comes by 1.1 s after the tap with no scene yet; smoke out and the Level 1 load
        // follow by 1.8 s (0.5 + 0.6 + 0.7).
        Assert.Contains("anim Smoke SmokeOut\nscene Level 1", game.Do("wait 0.7"));
    }
}
