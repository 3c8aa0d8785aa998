/*
 * Exercises the upgrade shop: buying, switching a level off and on, refusing when coins are short
 * and locking at the maximum. Plus finds an upgrade row's buy button under ShopPanel. The tests
 * read prices and sprites from the same rows and compare Data's upgrades, the bought levels, with
 * currentUpgrades, the levels in use.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Upgrade = SaveLoadData.Upgrade;

// The upgrade shop and UpgradeController's branches: paid, free, minus and maximum.
public class UpgradeTests : World
{
    static Button Plus(string upgrade) { return GameObject.Find("ShopPanel").transform.Find(upgrade + "/BuyButton").GetComponent<Button>(); }

    [Fact]
    public void BoughtLevelIsSavedWhenTheShopClosesAndTheNextPlaneFollowsIt()
    {
        Launch();
        Click("ShopButton");
        Frames(2);
        // The first Fuel level costs 50 and the next 100; the 50 starting coins leave 0.
        Assert.Equal("50", TextOf("Fuel/BuyButton/Price"));
        Click("Fuel/BuyButton");
        Assert.Equal(0, Data.coins);
        Assert.Equal(1, Data.upgrades[Upgrade.Fuel]);
        Assert.Equal("100", TextOf("Fuel/BuyButton/Price"));
        Assert.Equal("PointFilled", GameObject.Find("ShopPanel").transform.Find("Fuel/PointsPanel/Point0").GetComponent<Image>().sprite.name);
        // The bought level reaches the save file only after the shop has closed.
        Click("CloseShopButton");
        Frames(30);
        Assert.False(Active("ShopPanel"));
        Assert.Equal(1, ReadSaveFile().currentUpgrades[Upgrade.Fuel]);

        StartRound();
        // One Fuel level raises the slider maximum to 120 in the next round.
        Assert.Equal(120, GameObject.FindGameObjectWithTag("Slider").GetComponent<Slider>().maxValue);
    }

    [Fact]
    public void MinusSwitchesALevelOffAndPlusSwitchesItBackOnForFree()
    {
        Launch();
        Data.coins = 100;
        Click("ShopButton");
        Frames(2);
        Click("Power/BuyButton");
        Assert.True(GameObject.Find("ShopPanel").transform.Find("Power/MinusButton").GetComponent<Button>().interactable);
        // Minus lowers the level in use but keeps the bought level, so plus shows no price and the
        // free icon. Re-enabling then costs nothing, leaving 100 - 50 = 50.
        Click("Power/MinusButton");
        Assert.Equal(0, Data.currentUpgrades[Upgrade.Power]);
        Assert.Equal(1, Data.upgrades[Upgrade.Power]);
        Assert.Equal("", TextOf("Power/BuyButton/Price"));
        Assert.Equal("FreePlus", GameObject.Find("ShopPanel").transform.Find("Power/BuyButton/Icon").GetComponent<Image>().sprite.name);
        Assert.False(GameObject.Find("ShopPanel").transform.Find("Power/MinusButton").GetComponent<Button>().interactable);
        Click("Power/BuyButton");
        Assert.Equal(50, Data.coins);
        Assert.Equal(1, Data.currentUpgrades[Upgrade.Power]);
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndTheMaximumLocksThePlus()
    {
        Launch();
        Data.coins = 40;
        Click("ShopButton");
        Frames(2);
        Click("Magnet/BuyButton");
        // 40 is below the 50 price, so nothing is bought or charged.
        Assert.Equal(0, Data.upgrades[Upgrade.Magnet]);
        Assert.Equal(40, Data.coins);

        Data.coins = 2000;
        // Prices double each level from 50 to 800, 1550 for all five, leaving 450. The fifth level
        // is the maximum, so plus is disabled and shows MaxPlus.
        for (int i = 0; i < 5; i++) Click("Magnet/BuyButton");
        Assert.Equal(5, Data.upgrades[Upgrade.Magnet]);
        Assert.Equal(2000 - 50 - 100 - 200 - 400 - 800, Data.coins);
        Assert.False(Plus("Magnet").interactable);
        Assert.Equal("MaxPlus", GameObject.Find("ShopPanel").transform.Find("Magnet/BuyButton/Icon").GetComponent<Image>().sprite.name);
    }
}
