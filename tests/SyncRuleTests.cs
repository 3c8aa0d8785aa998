/*
 * Checks when Sync.SyncSavingWithCloud writes the device save to the GameSparks account.
 * CloudLastSync sends an AccountDetailsRequest, runs two frames for the response to arrive and
 * reads SyncData.LastSync from its script data. The tests compare that value with the device's
 * playTime.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Xunit;

// Sync.SyncSavingWithCloud's outcomes when the cloud has not changed since the last sync.
public class SyncRuleTests : World
{
    static long CloudLastSync()
    {
        AccountDetailsResponse account = null;
        new AccountDetailsRequest().Send(r => account = r);
        Frames(2);
        return account.ScriptData.GetGSData("SyncData").GetNumber("LastSync").Value;
    }

    [Fact]
    public void UnchangedCloudGetsTheDeviceSaveOnlyWhenTheDeviceHasPlayed()
    {
        Launch();
        Data.playTime = 100;
        Click("FacebookLoginButton");
        Frames(10);
        // Signing in syncs once and stores playTime 100 as LastSync.
        Assert.Equal(100, CloudLastSync());

        // With no play since then, the sync stops without continuing and LastSync stays at 100.
        Sync.instance.SyncSavingWithCloud();
        Frames(4);
        Assert.False(Sync.instance.isSyncContinued);
        Assert.Equal(100, CloudLastSync());

        // After more play (150), the device save is uploaded: LastSync and lastSyncTime become
        // 150, and the coin balance of 999 lands in Currency1.
        Data.playTime = 150;
        Data.coins = 999;
        Sync.instance.SyncSavingWithCloud();
        Frames(4);
        Assert.Equal(150, CloudLastSync());
        Assert.Equal(150, Data.lastSyncTime);
        AccountDetailsResponse account = null;
        new AccountDetailsRequest().Send(r => account = r);
        Frames(2);
        Assert.Equal(999, account.Currency1);
    }

    [Fact]
    public void SignedInPurchaseSyncsInsteadOfSavingOnlyOnTheDevice()
    {
        Launch();
        Click("FacebookLoginButton");
        Frames(10);
        // 500 coins buy the next location for 100. The cloud must then hold 400 coins and EgyptLoc
        // but not DubaiLoc, and the save file must agree.
        Data.coins = 500;
        Click("NextLocationButton");
        Click("BuyLocationButton");
        Frames(6);
        AccountDetailsResponse account = null;
        new AccountDetailsRequest().Send(r => account = r);
        Frames(2);
        Assert.Equal(400, account.Currency1);
        Assert.Equal(1, account.VirtualGoods.GetInt("EgyptLoc"));
        Assert.Null(account.VirtualGoods.GetInt("DubaiLoc"));
        Assert.Equal(400, ReadSaveFile().coins);
    }
}
