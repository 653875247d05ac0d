/*
 * Checks the main menu: its opening sound, plane, random background and fading hands, tapping the
 * ball and the play spot, the ball reaching the goal, and taps being ignored while time is scaled.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensWithABackgroundThePlaneAndHandsFadingIn()
    {
        var game = new Game("MainMenu");
        Assert.Contains("sound AirStrikeShort", game.Output);
        Assert.Matches("^BG[123]$", Game.Get<SpriteRenderer>("BG").sprite.name);
        game.Do("wait 0.1");
        // After the 0.1 s wait the plane is expected at -5 + 0.15 * 7 = -3.95; one second later it
        // rests at 1.5, the hands' alpha has kept rising and no LevelMenu has loaded.
        Assert.Equal(-5 + 0.15f * 7, Game.Get("PowerPlane").transform.position.x, 3);
        float alpha = Game.Get<SpriteRenderer>("Hand1").color.a;
        Assert.InRange(alpha, 0.2f, 0.4f);
        game.Do("wait 1");
        Assert.True(Game.Get<SpriteRenderer>("Hand1").color.a > alpha);
        Assert.Equal(1.5f, Game.Get("PowerPlane").transform.position.x);
        Assert.DoesNotContain("scene LevelMenu", game.Output);
    }

    [Fact]
    public void TappingTheMenuBallDropsItsHands()
    {
        var game = new Game("MainMenu");
        string tap = game.Do("tap 0 1", "wait 1");
        // The tap at (0, 1) drops the hands: hand 2 turns dynamic and fades below 0.2 alpha within
        // a second.
        Assert.Contains("sound BallFall\nsound ButtonTap", tap);
        Assert.Equal(RigidbodyType2D.Dynamic, Game.Get<Rigidbody2D>("Hand2").bodyType);
        Assert.True(Game.Get<SpriteRenderer>("Hand2").color.a < 0.2f);
    }

    [Fact]
    public void TheMenuBallIgnoresTapsWhileTimeIsScaled()
    {
        var game = new Game("MainMenu");
        Time.timeScale = 0.5f;
        // At timeScale 0.5 neither the ball nor the play spot at (0, -4.2) reacts, and no scene
        // loads.
        Assert.DoesNotContain("BallFall", game.Do("tap 0 1", "tap 0 -4.2"));
        Assert.Equal(RigidbodyType2D.Kinematic, Game.Get<Rigidbody2D>("Hand1").bodyType);
        Assert.DoesNotContain("scene", game.Do("wait 1"));
    }

    [Fact]
    public void TheMenuBallOnTheGoalBringsTheLevelMenuIn()
    {
        var game = new Game("MainMenu");
        // The goal plays both sounds and starts the smoke at once, tints the particles away from
        // white and puts the effects at (0, 1); LevelMenu loads between 0.5 and 0.7 s, right after
        // smoke out.
        Assert.Contains("sound CompSound1\nsound Spring\nanim Smoke SmokeIn", game.Do("touch MenuBall Goal"));
        Assert.NotEqual(Color.white, Game.Get<ParticleSystem>("Effects(Clone)/Particles").startColor);
        Assert.Equal(new Vector3(0, 1, 0), Game.Get("Effects(Clone)").transform.position);
        Assert.DoesNotContain("SmokeOut", game.Do("wait 0.5"));
        Assert.Contains("anim Smoke SmokeOut\nscene LevelMenu", game.Do("wait 0.2"));
    }

    [Fact]
    public void TappingPlayLoadsTheLevelMenu()
    {
        var game = new Game("MainMenu");
        Assert.Contains("scene LevelMenu", game.Do("tap 0 -4.2"));
    }
}
