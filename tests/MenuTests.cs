/*
 * Checks the launch and main menu: quality chosen from the screen width, the new-save defaults,
 * and the menu texts. Further checks cover moving between locations, with locked buttons, faster
 * clouds during the move and the buy menu with its price. Location and balloon purchases must
 * charge the price or be refused when coins are short. A binary-serialized save in the older form
 * must load with zero records filled in for the locations it lacks.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Location = SaveLoadData.Location;

// The launch, the main menu, locations and balloons.
public class MenuTests : World
{
    [Fact]
    public void LaunchSetsQualityFromScreenWidthAndStartsANewSave()
    {
        // A width of 600 must give quality level 2; the variable is cleared in finally so later
        // tests never inherit it.
        Environment.SetEnvironmentVariable("SCREEN_WIDTH", "600");
        try { Launch(); }
        finally { Environment.SetEnvironmentVariable("SCREEN_WIDTH", null); }
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(50, Data.coins);
        Assert.Equal(new[] { Location.FieldsLoc }, Data.openedLocations);
        Assert.Equal(SaveLoadData.Balloon.StandartBln, Data.currentBalloon);
        // After launch the loading object is gone and Services is active.
        Assert.False(Active("LoadGameScene"));
        Assert.True(Active("Services"));
    }

    [Fact]
    public void MainMenuShowsCoinsRecordMissionsRankAndLogin()
    {
        Launch();
        Frames(60);
        Assert.Equal("50", TextOf("AllCoins"));
        Assert.Equal("0", TextOf("BestScore"));
        Assert.Equal("Fly 10 m", TextOf("Mission1/Description"));
        Assert.Equal("Cadet", TextOf("RankName"));
        Assert.Equal("1", TextOf("MissionNumber"));
        Assert.True(Active("FacebookLoginButton"));
        Assert.Equal("Location0", GameObject.Find("LocationImage").GetComponent<Image>().sprite.name);
        Assert.Equal("59", TextOf("FPS"));
        Assert.Equal(0, ((RectTransform)GameObject.Find("MainMenu").transform).anchoredPosition.y);
    }

    [Fact]
    public void NextLocationLocksButtonsAndShowsTheBuyMenuWithItsPrice()
    {
        Launch();
        Data.records[Location.EgyptLoc] = 33;
        // The clouds' speed is read first, because switching locations sets it to four times that
        // until the move ends 40 frames later.
        float clouds = GameObject.Find("Clouds").GetComponent<LayerController>().speed;
        Click("NextLocationButton");
        Assert.Equal(Location.EgyptLoc, GameController.instance.currentLocation);
        // Egypt is not opened, so Play is locked and the buy menu shows its price of 100.
        Assert.False(GameObject.Find("PlayButton").GetComponent<Button>().interactable);
        Assert.Equal(clouds * 4, GameObject.Find("Clouds").GetComponent<LayerController>().speed);
        Assert.Equal("33", TextOf("BestScore"));
        Assert.Equal("100", TextOf("PriceText"));
        Frames(40);
        Assert.True(GameObject.Find("PrevLocationButton").GetComponent<Button>().interactable);
        Assert.Equal(clouds, GameObject.Find("Clouds").GetComponent<LayerController>().speed);

        // Back on Fields, which is opened, the buy menu closes, and Prev is locked at the first
        // location.
        Click("PrevLocationButton");
        Frames(40);
        Assert.False(Active("BuyMenu"));
        Assert.False(GameObject.Find("PrevLocationButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void BuyingALocationSpendsItsPriceAndTooFewCoinsAreRefused()
    {
        Launch();
        Click("NextLocationButton");
        // 50 coins are below Egypt's price of 100, so the purchase is refused and the menu stays.
        Click("BuyLocationButton");
        Assert.Equal(50, Data.coins);
        Assert.DoesNotContain(Location.EgyptLoc, Data.openedLocations);
        Assert.True(Active("BuyMenu"));

        // With 150 coins the purchase leaves 150 − 100 = 50, opens Egypt, and writes it to the
        // save file.
        Data.coins = 150;
        Click("BuyLocationButton");
        Frames(30);
        Assert.Equal(50, Data.coins);
        Assert.Contains(Location.EgyptLoc, Data.openedLocations);
        Assert.False(Active("BuyMenu"));
        Assert.Contains(Location.EgyptLoc, ReadSaveFile().openedLocations);
    }

    [Fact]
    public void BoughtBalloonFliesTheNextRoundAndTooFewCoinsAreRefused()
    {
        Launch();
        // The fire balloon at 60 is refused with 50 coins; the red one at 30 leaves 20.
        Assert.False(SaveLoadData.instance.BuyBalloon(60, SaveLoadData.Balloon.FireBln));
        Assert.True(SaveLoadData.instance.BuyBalloon(30, SaveLoadData.Balloon.RedBln));
        Assert.Equal(20, Data.coins);
        StartRound();
        Assert.Equal("RedBln", GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void OldSaveGetsAZeroRecordForAMissingLocation()
    {
        // An old save holding only a Fields record of 7 and 80 coins is written with
        // BinaryFormatter. Launch must keep both and fill the missing locations with 0, giving
        // five records.
        var records = new Dictionary<Location, int> { { Location.FieldsLoc, 7 } };
        var upgrades = new Dictionary<SaveLoadData.Upgrade, int>();
        var old = new DataColector(3, 80, 0, 0, records, new List<Location> { Location.FieldsLoc }, new List<SaveLoadData.Balloon> { 0 }, 0, upgrades, upgrades);
        using (FileStream file = File.Create(Path.Combine(dataPath, "saveFile.save")))
            new BinaryFormatter().Serialize(file, old);
        Launch();
        Assert.Equal(80, Data.coins);
        Assert.Equal(7, Data.records[Location.FieldsLoc]);
        Assert.Equal(0, Data.records[Location.ItalyLoc]);
        Assert.Equal(5, Data.records.Count);
    }
}
