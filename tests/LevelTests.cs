/*
 * Plays level scenes through the command runner and checks a level's parts: the GameManager and
 * its texts, the ball and its hands, goal completion and saving, deaths and the power-up offer,
 * power-up planes, dragging and turning obstacles, moving obstacles, the camera, ropes and objects
 * that remove themselves. Timing is pinned by checking just before and just after the expected
 * moment, for example a wait of 1.9 then 0.2 more around a two-second delay. Most tests use Level
 * 1 and address its objects by name, such as Circle512X512 for the ball.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Matches the exact name over Engine.Objects, so "Ball" and "Ball(Clone)" are counted apart.
    /// </summary>
    static int Copies(string name)
    {
        return Engine.Objects.Count(o => o.name == name);
    }

    [Fact]
    public void ALevelOpensWithOneGameManagerItsTextsAndNoPowerUps()
    {
        new Game("Level 7");
        // A fresh level expects one GameManager, zero power ups and a power button that cannot be
        // pressed, does not scale and has its label at half alpha; the level number shows both as
        // world text at sorting order -19 and as UI text.
        Assert.Equal(1, Copies("GameManager"));
        Assert.Equal("0", Game.Get<Text>("PowerUpsText").text);
        Assert.False(Game.Get<Button>("btnPower").interactable);
        Assert.False(Game.Get<TrignometricScale>("btnPower").enabled);
        Assert.Equal(0.5f, Game.Get<Text>("btnPower/PowerLabel").color.a);
        Assert.Equal("7", Game.Get<TextMesh>("LevelText").text);
        Assert.Equal(-19, Game.Get<MeshRenderer>("LevelText").sortingOrder);
        Assert.Equal("Level 7", Game.Get<Text>("LevelNumber").text);
    }

    [Fact]
    public void TappingTheBallFadesAndDropsItsHands()
    {
        var game = new Game("Level 1");
        // The ball sits at (0, 3), so this tap drops its hands: they turn dynamic and are mid fade
        // after 0.5 s, and hand 1 is switched off a second later.
        Assert.Contains("sound BallFall", game.Do("tap 0 3", "wait 0.5"));
        Assert.Equal(RigidbodyType2D.Dynamic, Game.Get<Rigidbody2D>("Ball/Hand1").bodyType);
        Assert.InRange(Game.Get<SpriteRenderer>("Ball/Hand1").color.a, 0.2f, 0.9f);
        game.Do("wait 1");
        Assert.False(Game.Get("Ball/Hand1").activeSelf);
    }

    [Fact]
    public void TheBallOnTheGoalCompletesTheLevelOnce()
    {
        // AdOnNext starts at 2, so the final check of 0 shows that moving on to the next level
        // clears it.
        var game = new Game("Level 1", "AdOnNext=2");
        // The touch carries a contact point at (0.5, -2.8); the hit impact appears there at scale
        // 2, and the effects at (0, -3).
        Assert.Contains("sound CompSound\nsound CompSound1\nsound Success", game.Do("touch Circle512X512 Goal 0.5 -2.8"));
        Assert.Equal(Color.red, Game.Get<SpriteRenderer>("Goal").color);
        Assert.Equal(new Vector3(0.5f, -2.8f, 0), Game.Get("hitImpact(Clone)").transform.position);
        Assert.Equal(new Vector3(2, 2, 2), Game.Get("hitImpact(Clone)").transform.localScale);
        Assert.Equal(new Vector3(0, -3, 0), Game.Get("Effects(Clone)").transform.position);
        // A second goal touch is silent, so completion runs only once.
        Assert.DoesNotContain("sound", game.Do("touch Circle512X512 Goal"));
        game.Do("wait 1");
        // One second after the goal the level is saved, BG2's red is 0.4 to 0.5 and 10 to 12
        // effect clones exist; the next level loads between 2.9 and 3.1 s after the touch (1 +
        // 1.9, then + 0.2).
        Assert.Equal(1, Game.Pref("Level 1"));
        Assert.InRange(Game.Get<SpriteRenderer>("BG2").color.r, 0.4f, 0.5f);
        Assert.InRange(Copies("Effects(Clone)"), 10, 12);
        Assert.DoesNotContain("scene", game.Do("wait 1.9"));
        Assert.Contains("scene Level 2", game.Do("wait 0.2"));
        Assert.Equal(0, Game.Pref("AdOnNext"));
    }

    [Fact]
    public void TheLastLevelGoesBackToLevelSelection()
    {
        var game = new Game("Level 5");
        // lastLevel is set by hand before the goal, so completion leads to LevelSelection, stores
        // 5 as LevelNumber and sets AdOnNext to 1.
        Object.FindObjectOfType<PlayerScript>().lastLevel = true;
        Assert.Contains("scene LevelSelection", game.Do("touch Circle512X512 Goal", "wait 3.1"));
        Assert.Equal(5, Game.Pref("LevelNumber"));
        Assert.Equal(1, Game.Pref("AdOnNext"));
    }

    [Fact]
    public void CollisionSoundsWaitOutTheirCooldown()
    {
        var game = new Game("Level 1");
        // Two hits in the same moment give one ColSound, because the second falls inside the
        // cooldown the first started.
        Assert.Single(Regex.Matches(game.Do("touch Circle512X512 TurnBox", "touch Circle512X512 DragBox"), "sound ColSound"));
        Assert.Contains("sound Spring", game.Do("wait 0.3", "touch Circle512X512 GoalChild"));
        Assert.DoesNotContain("sound", game.Do("wait 0.9", "touch Circle512X512 GoalChild", "touch Circle512X512 TurnBox"));
        // Spring plays at 0.3 s; 0.9 s later goal child and TurnBox hits are silent, and 1.1 s
        // later Spring plays again, which puts its cooldown between 0.9 and 1.1 s.
        Assert.Contains("sound Spring", game.Do("wait 0.2", "touch Circle512X512 GoalChild"));
    }

    [Fact]
    public void TheGravityZoneFlipsGravityAndRestsForASecond()
    {
        var game = new Game("Level 1");
        // The first touch flips gravity to -1; a touch 0.9 s later prints no contact because the
        // zone is resting, and one at 1.1 s flips gravity back to 1.
        game.Do("touch Circle512X512 Gravity");
        Assert.Equal(-1, Game.Get<Rigidbody2D>("Circle512X512").gravityScale);
        Assert.Contains("no contact", game.Do("wait 0.9", "touch Circle512X512 Gravity"));
        game.Do("wait 0.2", "touch Circle512X512 Gravity");
        Assert.Equal(1, Game.Get<Rigidbody2D>("Circle512X512").gravityScale);
    }

    [Fact]
    public void AHatMovesTheBallToItsRedHatKeepingItsVelocity()
    {
        var game = new Game("Level 1");
        Game.Get<Rigidbody2D>("Circle512X512").velocity = new Vector2(1, -2);
        // The ball set to velocity (1, -2) lands on Red hat1's position and still falls at -2.
        game.Do("touch Circle512X512 Hat");
        Assert.Equal(Game.Get("Red hat1").transform.position, Game.Get("Circle512X512").transform.position);
        Assert.Equal(-2, Game.Get<Rigidbody2D>("Circle512X512").velocity.y);
    }

    [Fact]
    public void DyingRespawnsTheBallAndEverySixthDeathOffersPowerUps()
    {
        var game = new Game("Level 1");
        // Each DeadZone touch plays one of three fail sounds and removes Ball; a second later
        // Ball(Clone) stands at (0, 3).
        Assert.Matches("sound Fail[123]", game.Do("touch Circle512X512 DeadZone"));
        Assert.Equal(0, Copies("Ball"));
        game.Do("wait 1");
        Assert.Equal(new Vector3(0, 3, 0), Game.Get("Ball(Clone)").transform.position);
        // The canvas is checked hidden before deaths 2 to 6, so it first shows after the sixth
        // death, still with a single GameManager.
        for (int death = 2; death <= 6; death++)
        {
            Assert.False(Game.Get("OfferCanvas").activeSelf);
            game.Do("touch Circle512X512 DeadZone", "wait 1");
        }
        Assert.True(Game.Get("OfferCanvas").activeSelf);
        Assert.Equal(1, Copies("GameManager"));
        // Video stores RewardTime 1, No closes the offer and puts a 0.5 timeScale back to 1, and
        // Delete clears RewardTime to 0.
        game.Do("click Video");
        Assert.Equal(1, Game.Pref("RewardTime"));
        Time.timeScale = 0.5f;
        game.Do("click No");
        Assert.False(Game.Get("OfferCanvas").activeSelf);
        Assert.Equal(1, Time.timeScale);
        game.Do("key Delete");
        Assert.Equal(0, Game.Pref("RewardTime"));
    }

    [Fact]
    public void NoOfferWhilePowerUpsRemain()
    {
        // One stored power up is enough to keep the offer away through six deaths.
        var game = new Game("Level 1", "PowerUps=1");
        for (int death = 1; death <= 6; death++)
        {
            game.Do("touch Circle512X512 DeadZone", "wait 1");
        }
        Assert.False(Game.Get("OfferCanvas").activeSelf);
    }

    [Fact]
    public void APowerUpSendsAPlaneWhosePowerBallsFinishTheLevel()
    {
        var game = new Game("Level 1", "PowerUps=2");
        Assert.True(Game.Get<Button>("btnPower").interactable);
        // With two stored, one click spends one and sends a plane tilted 8 degrees; a second click
        // right away is ignored while that plane flies.
        Assert.Contains("sound PowerUp\nsound AirStrike", game.Do("click btnPower"));
        Assert.Equal(1, Game.Pref("PowerUps"));
        Assert.Equal(8, Game.Get("PowerPlane(Clone)").transform.localEulerAngles.z);
        Assert.DoesNotContain("PowerUp", game.Do("click btnPower"));
        // The first power ball appears by 0.2 s moving at (-120, -120) and a second by 0.33 s; a
        // touch on Camera destroys the ball.
        game.Do("wait 0.2");
        GameObject first = Game.Get("powerBall(Clone)");
        Assert.Equal(new Vector2(-120, -120), first.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Copies("powerBall(Clone)"));
        game.Do("wait 0.13");
        Assert.Equal(2, Copies("powerBall(Clone)"));
        game.Do("touch powerBall(Clone) Camera");
        Assert.False(first);
        Assert.Contains("sound BallAirFall", game.Do("wait 1.2"));
        // A power ball on the goal completes the level with CompSound1 and Success but no
        // CompSound, only once, and the next level loads within 3 s.
        Assert.Contains("sound CompSound1\nsound Success", game.Do("touch powerBall(Clone) Goal"));
        Assert.DoesNotContain("sound", game.Do("touch powerBall(Clone) Goal"));
        Assert.Contains("scene Level 2", game.Do("wait 3"));
    }

    [Fact]
    public void PowerBallsAreGoneAfterTwoAndAHalfSeconds()
    {
        var game = new Game("Level 1", "PowerUps=1");
        game.Do("click btnPower", "wait 0.2");
        GameObject first = Game.Get("powerBall(Clone)");
        // The first power ball is alive 2.45 s after appearing and gone 0.1 s later; with the only
        // power up spent the button can no longer be pressed.
        game.Do("wait 2.45");
        Assert.True(first);
        game.Do("wait 0.1");
        Assert.False(first);
        Assert.False(Game.Get<Button>("btnPower").interactable);
    }

    [Fact]
    public void RestartReloadsAndEscapeGoesToLevelSelection()
    {
        var game = new Game("Level 4");
        // Restart reloads the same level at once; Escape reaches LevelSelection within 0.1 s and
        // stores 4 as LevelNumber.
        Assert.Contains("scene Level 4", game.Do("click btnRestart"));
        Assert.Contains("scene LevelSelection", game.Do("key Escape", "wait 0.1"));
        Assert.Equal(4, Game.Pref("LevelNumber"));
    }

    [Fact]
    public void HoldingAnObstacleDragsItInsideItsBox()
    {
        var game = new Game("Level 1");
        // After two seconds a press on DragBox taps at once; slow motion at 0.5 and the 0.4-alpha
        // background arrive between 0.3 and 0.5 s of holding.
        Assert.Contains("sound Tap", game.Do("wait 2", "press -1.3 -1", "wait 0.3"));
        Assert.Equal(1, Time.timeScale);
        game.Do("wait 0.2");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0.4f, Game.Get<SpriteRenderer>("DragBG").color.a);
        // The box follows the finger inside its bounds: a finger at (0.7, 0.2) puts it at (0.5,
        // 0.2), one at (3, 3) stops it at (2, 1); release brings timeScale back to 1 and the
        // background to 0.15 alpha.
        game.Do("move 0.7 0.2");
        Assert.Equal(new Vector3(0.5f, 0.2f, 0), Game.Get("DragBox").transform.position);
        game.Do("move 3 3", "release");
        Assert.Equal(new Vector3(2, 1, 0), Game.Get("DragBox").transform.position);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.15f, Game.Get<SpriteRenderer>("DragBG").color.a);
    }

    [Fact]
    public void ADoubleTapTurnsAnObstacleAndEachTurnStartsAFullWindow()
    {
        var game = new Game("Level 1");
        // A lone tap plays Tap once and does not turn; two taps 0.3 s apart turn by 180, and the
        // next pair turns back to 0.
        Assert.Equal(1, Game.Count(game.Do("tap 1.5 -1", "wait 0.6"), "sound Tap"));
        Assert.Equal(0, Game.Get("TurnBox").transform.localEulerAngles.z);
        game.Do("tap 1.5 -1", "wait 0.3", "tap 1.5 -1");
        Assert.Equal(180, Game.Get("TurnBox").transform.localEulerAngles.z);
        game.Do("tap 1.5 -1", "wait 0.3", "tap 1.5 -1");
        Assert.Equal(0, Game.Get("TurnBox").transform.localEulerAngles.z);
        // Taps 0.6 s apart are single taps, so the double-tap window lies between 0.3 and 0.6 s.
        game.Do("wait 0.6", "tap 1.5 -1", "wait 0.6", "tap 1.5 -1");
        Assert.Equal(0, Game.Get("TurnBox").transform.localEulerAngles.z);
    }

    [Fact]
    public void MoversFollowTheirFormulasOverLevelTime()
    {
        var game = new Game("Level 1");
        game.Do("wait 0.5");
        // Every mover is checked at the same level time t: Swinger x = -2 + sin 2t, Rocker angle
        // 30 sin 2t, Tan1 and Tan2 at -2.5 and 2.5 plus 0.5 tan t, Lift y near -3.5 + t to one
        // digit; near t 0.5, sin 2t is positive, so Rocker's angle does not wrap past 360.
        float t = Time.timeSinceLevelLoad;
        Assert.Equal(-2 + Mathf.Sin(t * 2), Game.Get("Swinger").transform.position.x, 3);
        Assert.Equal(30 * Mathf.Sin(t * 2), Game.Get("Rocker").transform.localEulerAngles.z, 2);
        Assert.Equal(-2.5f + 0.5f * Mathf.Tan(t), Game.Get("Tan1").transform.position.x, 3);
        Assert.Equal(2.5f + 0.5f * Mathf.Tan(t), Game.Get("Tan2").transform.position.x, 3);
        Assert.Equal(93, Game.Get("Spinner").transform.localEulerAngles.z, 2);
        Assert.Equal(-3.5f + t, Game.Get("Lift").transform.position.y, 1);
    }

    [Fact]
    public void PlatformAndLiftGoBackAndForth()
    {
        var game = new Game("Level 1");
        // At 1.9 s the platform is past x 0.9 and the lift is back near -3.4, so both have turned
        // round; by 2.4 s the platform is below 0.5.
        game.Do("wait 1.9");
        Assert.True(Game.Get("Platform").transform.position.x > 0.9f);
        Assert.Equal(-3.4f, Game.Get("Lift").transform.position.y, 1);
        game.Do("wait 0.5");
        Assert.True(Game.Get("Platform").transform.position.x < 0.5f);
        // Lift touches at 2.7 s and 0.5 s later both set the ball's vertical velocity to 200.
        game.Do("wait 0.3", "touch Circle512X512 Lift");
        Assert.Equal(200, Game.Get<Rigidbody2D>("Circle512X512").velocity.y, 3);
        game.Do("wait 0.5", "touch Circle512X512 Lift");
        Assert.Equal(200, Game.Get<Rigidbody2D>("Circle512X512").velocity.y, 3);
    }

    [Fact]
    public void TheCameraGlidesInThenFollowsTheBall()
    {
        var game = new Game("Level 1");
        // The camera holds (2, -2, -10) for at least 0.9 s, has moved left by 1.3 s, and rests at
        // (0, 2, -10) by 2.3 s; after that it tracks the ball within 0.1 s, keeping z at -10.
        Assert.Equal(new Vector3(2, -2, -10), Camera.main.transform.position);
        game.Do("wait 0.9");
        Assert.Equal(new Vector3(2, -2, -10), Camera.main.transform.position);
        game.Do("wait 0.4");
        Assert.True(Camera.main.transform.position.x < 2);
        game.Do("wait 1");
        Assert.Equal(new Vector3(0, 2, -10), Camera.main.transform.position);
        Game.Get("Circle512X512").transform.position = new Vector3(1, 1, 0);
        game.Do("wait 0.1");
        Assert.Equal(new Vector3(1, 1, -10), Camera.main.transform.position);
    }

    [Fact]
    public void RopesHangTheirLinesBetweenTheirEndsAndKnobs()
    {
        var game = new Game("Level 1");
        // Three knobs are made, one at (-2, 5); Rope2 has three points with the Rope material and
        // 90 corner vertices, and Rope3 has 90 cap vertices.
        Assert.Equal(3, Copies("Knob(Clone)"));
        Assert.Equal(new Vector3(-2, 5, 0), Game.Get("Knob(Clone)").transform.position);
        LineRenderer line = Game.Get<LineRenderer>("Rope2");
        Assert.Equal("Rope", line.material.name);
        Assert.Equal(90, line.numCornerVertices);
        Assert.Equal(3, line.positionCount);
        Assert.Equal(new Vector3(0.8f, 2.5f, 0), line.GetPosition(2));
        Assert.Equal(90, Game.Get<LineRenderer>("Rope3").numCapVertices);
        Assert.Equal(new Vector3(-0.8f, 4.5f, 0), Game.Get<LineRenderer>("Rope3").GetPosition(1));
        game.Do("wait 0.5");
        // After 0.5 s Rope1's first point follows Swinger, 0.25 below it.
        Assert.Equal(Game.Get("Swinger").transform.position + new Vector3(0, -0.25f, 0), Game.Get<LineRenderer>("Rope1").GetPosition(0));
    }

    [Fact]
    public void HousekeepersRemoveTheirObjectsInTime()
    {
        var game = new Game("Level 1");
        // BG shows BGFlip at start; Sparks are gone within 1 s, OneShot between 1 and 2 s, Decal
        // between 4.9 and 5.1 s.
        Assert.Equal("BGFlip", Game.Get<SpriteRenderer>("BG").sprite.name);
        game.Do("wait 1");
        Assert.Equal(0, Copies("Sparks"));
        Assert.Equal(1, Copies("OneShot"));
        game.Do("wait 1");
        Assert.Equal(0, Copies("OneShot"));
        game.Do("wait 2.9");
        Assert.Equal(1, Copies("Decal"));
        game.Do("wait 0.2");
        Assert.Equal(0, Copies("Decal"));
    }

    [Fact]
    public void MusicTransitionAndSoundOutliveALoadOnce()
    {
        var game = new Game("Level 1");
        // After a restart one Music and one Transition exist while two OneShots do; Transition
        // sits 10 units in front of the camera on z.
        game.Do("click btnRestart", "wait 0.1");
        Assert.Equal(1, Copies("Music"));
        Assert.Equal(1, Copies("Transition"));
        Assert.Equal(2, Copies("OneShot"));
        Assert.Equal(Camera.main.transform.position + new Vector3(0, 0, 10), Game.Get("Transition").transform.position);
    }
}
