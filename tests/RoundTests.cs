/*
 * Drives whole rounds through the World helpers. Each test launches the game and starts a round,
 * then feeds key, mouse, touch, spawn and app commands through Run. It advances a set number of
 * frames and checks the player's Rigidbody2D, the fuel slider, GameController's score, coins and
 * period, PlayerController's bonus flags and the saved data. Both static properties look the
 * slider and the player up by tag on every read, so they find the current objects after each batch
 * of frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Location = SaveLoadData.Location;

// A round, its pickups, its end and its pause.
public class RoundTests : World
{
    /// <summary>
    /// Read at call time so values sampled before and after a batch of frames show fuel being
    /// burned or refilled.
    /// </summary>
    static float Fuel { get { return GameObject.FindGameObjectWithTag("Slider").GetComponent<Slider>().value; } }
    static Transform PlayerTransform { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

    [Fact]
    public void LiftingBurnsFuelScoresWithTimeAndTheWorldSpawns()
    {
        // The very first round opens HelpPanel; StartRound closes it the same way, but here it is
        // asserted before closing.
        Launch();
        Click("PlayButton");
        Frames(2);
        Assert.True(Active("HelpPanel"));
        Click("CloseHelpButton");
        // The key stays down across frames until the matching up command, so all 180 frames below
        // are spent lifting.
        Run("key UpArrow down");
        Frames(180);
        Assert.True(PlayerTransform.position.y > -40);
        Assert.True(Fuel < 100);
        // Score is checked in GameController and in the ScoreText label, so both the scoring and
        // the label update must give exactly 6 after these frames.
        Assert.Equal(6, GameController.instance.score);
        Assert.Equal("6", TextOf("ScoreText"));
        Assert.True(GameObject.Find("ObstacleSpawner").transform.childCount > 0);
        Assert.True(GameObject.Find("GroundSpawner").transform.childCount > 0);
        Assert.True(GameObject.Find("CoinSpawner").transform.childCount > 0);
        // The third argument is decimal precision: camera and player heights must agree to three
        // places.
        Assert.Equal(PlayerTransform.position.y, Camera.main.transform.position.y, 3);

        Run("key UpArrow up");
        Run("key DownArrow down");
        // Both values are sampled right after switching from lift to dive. Diving must burn no
        // fuel, and its vertical speed must drop by more than 5 within 20 frames.
        float fuel = Fuel, speed = PlayerTransform.GetComponent<Rigidbody2D>().velocity.y;
        Frames(20);
        Assert.Equal(fuel, Fuel);
        Assert.True(PlayerTransform.GetComponent<Rigidbody2D>().velocity.y < speed - 5);
    }

    [Fact]
    public void MouseAndTouchLiftOnTheRightHalfAndDiveOnTheLeft()
    {
        Launch();
        StartRound();
        // A held mouse press at x 900 must give positive vertical speed after 30 frames; a touch
        // at x 100 then has to pull it down.
        Run("mouse 900 500 down");
        Frames(30);
        Assert.True(PlayerTransform.GetComponent<Rigidbody2D>().velocity.y > 0);
        Run("mouse 900 500 up");
        Run("touch 100 500");
        Frames(10);
        float dive = PlayerTransform.GetComponent<Rigidbody2D>().velocity.y;
        // After the dive speed is recorded the touch is released and a new one made at 900, 1800;
        // one frame later the speed must still be lower than the recorded dive.
        Run("touch off");
        Run("touch 900 1800");
        Frames(1);
        Assert.True(PlayerTransform.GetComponent<Rigidbody2D>().velocity.y < dive);
    }

    [Fact]
    public void LiftWeakensAboveTheHeightLimit()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        // Velocity is zeroed before each sample, so every reading is the speed gained in a fixed
        // number of frames of lift from rest at that height.
        Rigidbody2D rb = PlayerTransform.GetComponent<Rigidbody2D>();
        rb.velocity = Vector2.zero;
        Frames(30);
        float low = rb.velocity.y;
        PlayerTransform.position = new Vector3(-3, 30, 0);
        rb.velocity = Vector2.zero;
        Frames(30);
        // At y 30 the gain must stay positive but be at most a tenth of the low-altitude one.
        Assert.InRange(rb.velocity.y, 0.05f, low / 10);
        PlayerTransform.position = new Vector3(-3, 60, 0);
        rb.velocity = Vector2.zero;
        Frames(5);
        // At y 60 lift no longer holds the plane: within 5 frames it must be falling faster than
        // 1.
        Assert.True(rb.velocity.y < -1);
    }

    [Fact]
    public void CoinsCountAndDoubleUnderCoinsX2AndAMagnetPullsThem()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        // With lift held, a coin spawned at 0 0 is expected to be collected within two frames.
        Run("spawn Coin 0 0");
        Frames(2);
        Assert.Equal(1, GameController.instance.coins);
        Run("spawn CoinsX2 0 0");
        Frames(2);
        Assert.True(Player.isCoinsX2Bonus);
        Run("spawn Coin 0 0");
        Frames(2);
        // Under CoinsX2 the second coin adds 2, so 1 + 2 = 3; score must be exactly 4 at this
        // point.
        Assert.Equal(3, GameController.instance.coins);
        Assert.Equal(4, GameController.instance.score);

        Run("spawn Magnet 0 0");
        Frames(2);
        Assert.True(Player.isMagnetBonus);
        // The magnet has to pull a coin 3 units away in within 20 frames; CoinsX2 is still
        // running, so 3 + 2 = 5.
        Run("spawn Coin 3 0");
        Frames(20);
        Assert.Equal(5, GameController.instance.coins);
        // After 400 more frames both timed bonuses must have run out.
        Frames(400);
        Assert.False(Player.isMagnetBonus);
        Assert.False(Player.isCoinsX2Bonus);
    }

    [Fact]
    public void AJerricanRefillsAQuarterTankUpToItsSize()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        // 300 frames of lift burn enough that a 25-point refill still fits under 100. The expected
        // value takes off one more frame's burn of 0.1 for the frame in which the jerrican is
        // collected.
        Frames(300);
        float fuel = Fuel;
        Run("spawn FuelFieldsLoc 0 -4.5");
        Frames(1);
        Assert.Equal(fuel - 0.1f + 25, Fuel, 2);
        Run("spawn FuelFieldsLoc 0 -4.5");
        Frames(1);
        // A second jerrican would overshoot, so fuel is capped at the tank size of 100.
        Assert.Equal(100, Fuel);
    }

    [Fact]
    public void FirstShieldFreezesForHelpAndTheShieldLetsObstaclesPass()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        Frames(10);
        // The first shield pickup freezes time at scale 0, shows HelpArrow and sets the bonus
        // spawner's skipBonus until the timer bar is clicked.
        Run("spawn Shield 0 0");
        Frames(2);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("HelpArrow"));
        Assert.True(GameObject.Find("CoinSpawner").GetComponent<CoinsAndBonusSpawner>().skipBonus);
        Click("ShieldTimerBar");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("HelpArrow"));
        Assert.True(Player.isShieldBonus);
        // An active shield makes layers 0 and 10 ignore each other's collisions; this is how
        // obstacles pass through.
        Assert.True(Physics2D.GetIgnoreLayerCollision(0, 10));

        // The plane hovers while planes keep passing through it past the shield's 5 s, which holds
        // the shield until they have left.
        Run("key UpArrow up");
        // Kinematic with zero velocity keeps the plane in place while a plane is spawned every 30
        // frames, 12 times or 360 frames; the period must stay Play each time.
        Rigidbody2D rb = PlayerTransform.GetComponent<Rigidbody2D>();
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        for (int i = 0; i < 12; i++)
        {
            Run("spawn Plane 1 0");
            Frames(30);
            Assert.Equal(GameController.GamePeriod.Play, Period);
        }
        // The shield is still on while planes overlap it and ends within 120 frames after they
        // stop, undoing the layer ignore and skipBonus.
        Assert.True(Player.isShieldBonus);
        Frames(120);
        Assert.False(Player.isShieldBonus);
        Assert.False(Physics2D.GetIgnoreLayerCollision(0, 10));
        Assert.False(GameObject.Find("CoinSpawner").GetComponent<CoinsAndBonusSpawner>().skipBonus);
    }

    [Fact]
    public void ShieldBySpaceAfterTheHelpWasShownOnce()
    {
        Launch();
        // With the help flag already set, the pickup does not freeze time; the shield is only held
        // in haveShieldBonus until Space turns it on.
        UnityEngine.PlayerPrefs.SetInt("ShieldHelpWasShown", 1);
        StartRound();
        Run("spawn Shield 0 0");
        Frames(2);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Player.haveShieldBonus);
        Run("key Space down");
        Frames(1);
        Assert.True(Player.isShieldBonus);
    }

    [Fact]
    public void FlyingCloseByAPlaneSaysWow()
    {
        Launch();
        StartRound();
        // A plane spawned at 0 1.8 passes close enough to show Wow within 30 frames without ending
        // the round.
        Run("spawn Plane 0 1.8");
        FramesUntil(() => Active("Wow"), 30);
        Assert.Equal(GameController.GamePeriod.Play, Period);
    }

    [Fact]
    public void GroundEndsTheRoundWithANewRecordSavedAndTheEndMenu()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        // Sixty frames of lift plus a coin give a positive score that beats the empty record, so
        // it is stored in memory and in the save file.
        Frames(60);
        Run("spawn Coin 0 0");
        FallToTheGround();
        int score = GameController.instance.score;
        Assert.True(score > 0);
        Assert.Equal("New Highscore", TextOf("EndScoreTitle"));
        Assert.Equal(score, Data.records[Location.FieldsLoc]);
        // The 50 starting coins plus the one collected coin give 51.
        Assert.Equal(51, Data.coins);
        Assert.Equal(score, ReadSaveFile().records[Location.FieldsLoc]);
        FramesUntil(() => Active("MenuButton"));
        Assert.True(Active("DoubleCoinsButton"));
        Assert.True(Active("ShareScoreButton/Photo"));
        // log is the console error stream that World redirects, so ad calls can be checked as
        // text.
        Assert.Contains("interstitial interstitial shown", log.ToString());

        // Doubling adds the round's coins again, 51 + 1 = 52, and the button hides after one use.
        Click("DoubleCoinsButton");
        Frames(2);
        Assert.Equal(52, Data.coins);
        Assert.False(Active("DoubleCoinsButton"));

        // The replay starts with score at most 1 and falls at once, so its lower score leaves the
        // record at the first round's value and the title at Score.
        Click("PlayAgainButton");
        Frames(2);
        Assert.Equal(GameController.GamePeriod.Play, Period);
        Assert.True(GameController.instance.score <= 1);
        FallToTheGround();
        Assert.Equal("Score", TextOf("EndScoreTitle"));
        Assert.Equal(score, Data.records[Location.FieldsLoc]);
    }

    [Fact]
    public void AdsFreeSaveShowsTheEndButtonsWithoutAnAd()
    {
        Launch();
        // An ads-free save skips the interstitial, yet the end buttons must still come up.
        Data.adsFree = true;
        StartRound();
        FallToTheGround();
        FramesUntil(() => Active("MenuButton"));
        Assert.DoesNotContain("interstitial interstitial shown", log.ToString());
        // Going back to the main menu removes the player object within 40 frames.
        Click("MenuButton");
        Frames(40);
        Assert.Equal(GameController.GamePeriod.MainMenu, Period);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void CrashingIntoAPlaneExplodesAndEndsTheRound()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        Frames(20);
        // A big airplane just ahead ends the round within 3 frames and leaves a Boom clone. After
        // 60 more frames the player and the explosion are both gone and the camera's AudioListener
        // is enabled.
        Run("spawn BigAirplane 1 0");
        Frames(3);
        Assert.Equal(GameController.GamePeriod.GameOver, Period);
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        Frames(60);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        Assert.Null(GameObject.Find("Boom(Clone)"));
        Assert.True(GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void PauseStopsThePlaneAndTheCountdownResumesWhereItStopped()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        Frames(60);
        // Escape is down for exactly one frame and then released, so the pause fires once.
        Run("key Escape down");
        Frames(1);
        Run("key Escape up");
        Assert.Equal(GameController.GamePeriod.Pause, Period);
        int score = GameController.instance.score;
        float height = PlayerTransform.position.y;
        // While paused, score, height and layer speed must stay unchanged for 60 frames.
        Frames(60);
        Assert.Equal(score, GameController.instance.score);
        Assert.Equal(height, PlayerTransform.position.y);
        Assert.Equal(0, GameController.instance.layerMovementSpeed);
        Assert.True(Active("PauseMenu"));

        // Resume runs a countdown: it shows 2 at 70 frames and Go! at 190 with the plane unmoved.
        // At 260 the countdown is gone and the layers move again.
        Click("ResumeButton");
        Frames(70);
        Assert.Equal("2", TextOf("Countdown"));
        Frames(120);
        Assert.Equal("Go!", TextOf("Countdown"));
        Assert.Equal(height, PlayerTransform.position.y);
        Frames(70);
        Assert.False(Active("Countdown"));
        Assert.Equal(GameController.GamePeriod.Play, Period);
        Assert.True(GameController.instance.layerMovementSpeed > 0);
        Frames(30);
        Assert.True(GameController.instance.score > score);
        Assert.NotEqual(height, PlayerTransform.position.y);

        // The app pause command switches to Pause with no frames run; MainMenuButton then leads
        // back to the menu.
        Run("app pause");
        Assert.Equal(GameController.GamePeriod.Pause, Period);
        Click("MainMenuButton");
        Frames(40);
        Assert.Equal(GameController.GamePeriod.MainMenu, Period);
    }
}
