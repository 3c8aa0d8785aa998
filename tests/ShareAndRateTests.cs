/*
 * Checks inviting, the rate prompt and sharing through logged console output, reading Facebook
 * invite calls, Android intent calls, the store link and the RateMenu PlayerPrefs value.
 * RoundPastTheRateDistance sets the flown distance one below the initial threshold of 60 and plays
 * a short round ending in the main menu. The rate tests call it right after Launch so that the
 * prompt is showing.
 */
using UnityEngine;
using Xunit;
using System.IO;

// Inviting friends, the rate prompt and sharing.
public class ShareAndRateTests : World
{
    [Fact]
    public void InviteIsRefusedSignedOutAndSentSignedIn()
    {
        Launch();
        Click("InviteButton");
        // Signed out, the invite logs an interruption and no AppInvite call is made.
        Assert.Contains("inviteFriends interupted", log.ToString());
        Assert.DoesNotContain("AppInvite", log.ToString());
        Click("FacebookLoginButton");
        Frames(10);
        Click("InviteButton");
        Assert.Contains("FB.Mobile.AppInvite: link https://fb.me/APP_LINK_ID", log.ToString());

        // After the log is cleared, a relaunch on the same device keeps the sign-in, so the invite
        // goes out without logging in again.
        log.GetStringBuilder().Clear();
        Launch();
        Click("InviteButton");
        Assert.Contains("FB.Mobile.AppInvite", log.ToString());
    }

    void RoundPastTheRateDistance()
    {
        // 59 is one below the initial RateMenu value of 60, so any distance flown in the round
        // carries it past.
        Data.distance = 59;
        StartRound();
        Frames(40);
        FallToTheGround();
        FramesUntil(() => Active("MenuButton"));
        Click("MenuButton");
    }

    [Fact]
    public void RatePromptShowsPastItsDistanceAndLaterMovesIt()
    {
        Launch();
        Assert.Equal(60, PlayerPrefs.GetInt("RateMenu"));
        RoundPastTheRateDistance();
        Assert.True(Active("RateMenu(Clone)"));
        Click("RateLaterButton");
        Frames(1);
        Assert.False(Active("RateMenu(Clone)"));
        // Later moves the threshold 60 beyond the current distance; a main menu event right after
        // must not show the prompt again.
        Assert.Equal(Data.distance + 60, PlayerPrefs.GetInt("RateMenu"));
        GameController.instance.CallMainMenuEvent();
        Assert.False(Active("RateMenu(Clone)"));
    }

    [Theory]
    [InlineData("RateNowButton", true)]
    [InlineData("RateNeverButton", false)]
    public void RateNowOrNeverEndsThePrompt(string button, bool opensStore)
    {
        Launch();
        RoundPastTheRateDistance();
        Click(button);
        // Either answer sets RateMenu to 0, only RateNow opens the store, and after a relaunch
        // RateController stays disabled.
        Assert.Equal(0, PlayerPrefs.GetInt("RateMenu"));
        Assert.Equal(opensStore, log.ToString().Contains("Application.OpenURL: market://details?id="));
        Launch();
        Assert.False(GameObject.Find("RateController").GetComponent<RateController>().enabled);
    }

    [Fact]
    public void ShareAppSendsAnIntentAndWaitsForFocus()
    {
        Launch();
        Click("ShareAppButton");
        Assert.Contains("android.content.Intent.setType(text/plain)", log.ToString());
        Assert.Contains("currentActivity.startActivity", log.ToString());
        Click("ShareAppButton");
        // Splitting gives occurrences + 1 pieces: a second click before focus returns adds no
        // call, and after focus a third click adds one, giving 3.
        Assert.Equal(2, log.ToString().Split("startActivity").Length);
        Run("app focus");
        Frames(2);
        Click("ShareAppButton");
        Assert.Equal(3, log.ToString().Split("startActivity").Length);
    }

    [Fact]
    public void ScoreCardIsSavedAsAPictureAndShared()
    {
        Launch();
        StartRound();
        FallToTheGround();
        Frames(30);
        Assert.True(Active("ShareScoreButton/Photo"));
        Assert.Equal(GameController.instance.score.ToString(), TextOf("CardScore"));
        Click("ShareScoreButton");
        Frames(10);
        // The card is written as score.png in the data folder, must decode as a 64-pixel-wide
        // image and is shared by an image intent with its file path.
        byte[] png = File.ReadAllBytes(Path.Combine(dataPath, "score.png"));
        var texture = new Texture2D(1, 1);
        Assert.True(texture.LoadImage(png));
        Assert.Equal(64, texture.width);
        Assert.Contains("android.content.Intent.setType(image/*)", log.ToString());
        Assert.Contains("file://" + Path.Combine(dataPath, "score.png"), log.ToString());
    }
}
