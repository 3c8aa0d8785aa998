/*
 * Exercises cloud saves tied to the Facebook button, with the cloud side outliving UseDevice so a
 * later device sees what an earlier one left. A played device uploads at sign-in, and a fresh
 * device takes that save silently. A device whose own save also changed gets a choice panel, and
 * the pick becomes the save every later device loads. The suite also covers a sign-in kept across
 * launches, a cloud load whose records part fails, and a login that fails.
 */
using System.Linq;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using Xunit;
using Balloon = SaveLoadData.Balloon;
using Location = SaveLoadData.Location;
using Upgrade = SaveLoadData.Upgrade;

// Facebook sign-in, then upload, silent load or the player's choice between the saves.
public class CloudSaveTests : World
{
    /// <summary>A device that has played: its save differs from a new one everywhere.</summary>
    void PlayedDevice()
    {
        Data.coins = 300;
        Data.distance = 40;
        Data.records[Location.FieldsLoc] = 25;
        Data.records[Location.EgyptLoc] = 12;
        Data.openedLocations.Add(Location.EgyptLoc);
        Data.openedBalloons.Add(Balloon.RedBln);
        Data.currentBalloon = Balloon.RedBln;
        Data.upgrades[Upgrade.Power] = 2;
        Data.currentUpgrades[Upgrade.Power] = 1;
        Data.missionProgress = new System.Collections.Generic.List<int> { 5, 1, 0 };
        Data.adsFree = true;
        Data.playTime = 120;
    }

    void SignIn()
    {
        // The helper asserts the sign-in itself, so a caller never goes on signed out by mistake.
        Click("FacebookLoginButton");
        Frames(10);
        Assert.True(GS.Authenticated);
    }

    [Fact]
    public void SecondDeviceLoadsTheUploadedSave()
    {
        Launch();
        PlayedDevice();
        SignIn();
        // A sync time equal to PlayedDevice's playTime of 120 shows the first device's save went
        // up at sign-in.
        Assert.Equal(120, Data.lastSyncTime);
        Assert.False(Active("FacebookLoginButton"));

        UseDevice("second");
        Launch();
        // The second device starts the 50-coin new save, so the 300 after sign-in can only come
        // from the cloud.
        Assert.Equal(50, Data.coins);
        SignIn();
        Assert.Equal(300, Data.coins);
        Assert.Equal(40, Data.distance);
        Assert.Equal(25, Data.records[Location.FieldsLoc]);
        Assert.Equal(12, Data.records[Location.EgyptLoc]);
        Assert.Equal(new[] { Location.FieldsLoc, Location.EgyptLoc }, Data.openedLocations.OrderBy(l => l));
        // The standard balloon stays opened alongside the red one, so the loaded list is both, not
        // just the one that was added.
        Assert.Equal(new[] { Balloon.StandartBln, Balloon.RedBln }, Data.openedBalloons.OrderBy(b => b));
        Assert.Equal(Balloon.RedBln, Data.currentBalloon);
        Assert.Equal(2, Data.upgrades[Upgrade.Power]);
        Assert.Equal(1, Data.currentUpgrades[Upgrade.Power]);
        Assert.Equal(new[] { 5, 1, 0 }, Data.missionProgress);
        Assert.True(Data.adsFree);
        Assert.Equal(120, Data.playTime);
        // The loaded save must reach the menu text and the local save file too, not only the
        // in-memory data.
        Assert.Equal("300", TextOf("AllCoins"));
        Assert.Equal(300, ReadSaveFile().coins);
    }

    [Fact]
    public void NextLaunchIsSignedInWithTheKeptToken()
    {
        Launch();
        SignIn();
        // A second Launch with no click must come back signed in.
        Launch();
        Assert.True(GS.Authenticated);
        Assert.False(Active("FacebookLoginButton"));
    }

    [Theory]
    [InlineData("DeviceButton", 77)]
    [InlineData("CloudButton", 300)]
    public void BothChangedAsksAndEachChoiceWins(string choice, int coins)
    {
        Launch();
        PlayedDevice();
        SignIn();

        UseDevice("second");
        Launch();
        // Coins 77 and playTime 30 make this device's save differ from the cloud's 300 coins and
        // 120 play time, so sign-in shows the panel instead of loading.
        Data.coins = 77;
        Data.playTime = 30;
        Click("FacebookLoginButton");
        Frames(10);
        Assert.True(Active("ChooseSavePanel(Clone)"));
        Assert.Equal("300", TextOf("CloudCoins"));
        Assert.Equal("77", TextOf("DeviceCoins"));
        // Two locations come from the cloud save: Fields, plus Egypt opened in PlayedDevice.
        Assert.Equal("2", TextOf("CloudLocations"));
        Click(choice);
        Frames(40);
        Assert.False(Active("ChooseSavePanel(Clone)"));
        Assert.Equal(coins, Data.coins);

        // A third device loading the same coins shows the chosen save, even the device's 77, was
        // stored in the cloud.
        UseDevice("third");
        Launch();
        SignIn();
        Assert.Equal(coins, Data.coins);
    }

    [Fact]
    public void CloudLoadWhoseRecordsRequestFailsKeepsTheDeviceRecords()
    {
        Launch();
        PlayedDevice();
        SignIn();
        // Account details are taken while the first device is signed in, to be handed to
        // LoadFromCloud on the second.
        AccountDetailsResponse account = null;
        new AccountDetailsRequest().Send(r => account = r);
        Frames(2);

        // The second device never signs in here; the load must still bring the 300 coins while the
        // record of 7 set on this device survives.
        UseDevice("second");
        Launch();
        Data.records[Location.FieldsLoc] = 7;
        Sync.instance.LoadFromCloud(account);
        Frames(4);
        Assert.Equal(300, Data.coins);
        Assert.Equal(7, Data.records[Location.FieldsLoc]);
    }

    [Fact]
    public void FailedLoginStaysSignedOut()
    {
        Launch();
        // The login is made to fail, so the button stays and a "login failed" line must appear in
        // the log.
        Facebook.Unity.FB.FailNextLogin();
        Click("FacebookLoginButton");
        Frames(10);
        Assert.False(GS.Authenticated);
        Assert.True(Active("FacebookLoginButton"));
        Assert.Contains("login failed", log.ToString());
    }
}
