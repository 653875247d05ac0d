/*
 * Checks the timed switches of the splash and loading scenes and the one-line replies for an
 * unknown scene, command and object.
 */
using Xunit;

public class SceneTests
{
    [Fact]
    public void SplashLoadsMainMenuAfterItsWaitTime()
    {
        var game = new Game("Splash");
        Assert.DoesNotContain("scene MainMenu", game.Do("wait 1.9"));
        Assert.Contains("scene MainMenu", game.Do("wait 0.2"));
    }

    [Fact]
    public void LoadingHoldsGamePlayBackForFiveSeconds()
    {
        var game = new Game("Loading");
        // Loading holds GamePlay back between 4.9 and 5.1 s.
        Assert.DoesNotContain("scene GamePlay", game.Do("wait 4.9"));
        Assert.Contains("scene GamePlay", game.Do("wait 0.2"));
    }

    [Fact]
    public void UnknownCommandsObjectsAndScenesGetOneLine()
    {
        var game = new Game("Nowhere");
        // A scene outside the build list logs SceneManager.LoadSceneAsync's couldn't-be-loaded
        // error.
        Assert.Contains("couldn't be loaded", game.Output);
        Assert.Equal("unknown command: jump\nno object named Ball\n", game.Do("jump", "show Ball").Replace("\r", ""));
    }
}
