/*
 * Drives the shop through UnityPurchasing, where a click without PayNextPurchase fails and a paid
 * one is granted, and through the rewarded ad button. The save file is read back to check that the
 * paid pack reached disk.
 */
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine;
using Xunit;

// In-app purchases and the rewarded ad.
public class StoreAndAdsTests : World
{
    [Fact]
    public void PurchaseAnswersUnpaidAndAPaidOneAddsTheCoinPack()
    {
        Launch();
        Click("ShopButton");
        Frames(2);
        Click("CoinsSmallPack");
        Frames(2);
        // 50 is the starting balance, left unchanged by the failed purchase.
        Assert.Equal(50, Data.coins);
        Assert.Contains("OnPurchaseFailed", log.ToString());

        UnityPurchasing.PayNextPurchase();
        Click("CoinsSmallPack");
        Frames(2);
        // The small pack adds 5000: 50 + 5000 = 5050.
        Assert.Equal(5050, Data.coins);
        Assert.Equal(5050, ReadSaveFile().coins);

        UnityPurchasing.PayNextPurchase();
        Click("AdsFreeButton");
        Frames(2);
        Assert.True(Data.adsFree);
    }

    [Fact]
    public void RewardedAdButtonIsWordedAndPaysItsCoins()
    {
        Launch();
        Click("ShopButton");
        Frames(2);
        Assert.Equal("Watch the ads and get 50 coins!", TextOf("RewardText"));
        Assert.True(GameObject.Find("CoinsRewardButton").GetComponent<Button>().interactable);
        Click("CoinsRewardButton");
        Frames(2);
        // The ad pays 50, so 50 + 50 = 100, also shown in AllCoins.
        Assert.Equal(100, Data.coins);
        Assert.Equal("100", TextOf("AllCoins"));
    }
}
