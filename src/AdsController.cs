using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Shows the interstitial after a round unless the save is ads-free, and the rewarded video that
/// pays coins: a fixed number from the coins button, or the round's coins once more from the
/// double-coins button.
/// </summary>
public class AdsController : MonoBehaviour
{
    public static AdsController instance = null;

    public string interstitialId;
    public string rewardedId;
    public int coinsToReward;
    public GameObject doubleCoinsButton;

    public InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private int coinsForReward;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        interstitial = new InterstitialAd(interstitialId);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardedClosed;
        LoadRewardedAd();
    }

    void OnDestroy()
    {
        interstitial.OnAdLoaded -= HandleInterstitialLoaded;
        rewardBasedVideo.OnAdRewarded -= HandleRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardedClosed;
    }

    /// <summary>
    /// False when no interstitial will be shown, so the caller shows the end buttons itself.
    /// </summary>
    public bool LoadInterstitialAd()
    {
        if (SaveLoadData.instance.data.adsFree)
        {
            return false;
        }
        interstitial.LoadAd(new AdRequest.Builder().Build());
        return true;
    }

    void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        interstitial.Show();
    }

    void LoadRewardedAd()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedId);
    }

    public bool ShowCoinsRewardButton()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public int GetCoinsNumToReward()
    {
        return coinsToReward;
    }

    public void ShowDoubleCoinsButton()
    {
        doubleCoinsButton.SetActive(GameController.instance.coins > 0 && rewardBasedVideo.IsLoaded());
    }

    public void WatchAdsForCoins()
    {
        coinsForReward = GetCoinsNumToReward();
        rewardBasedVideo.Show();
    }

    public void WatchAdsForDoubleCoins()
    {
        coinsForReward = GameController.instance.coins;
        doubleCoinsButton.SetActive(false);
        rewardBasedVideo.Show();
    }

    void HandleRewarded(object sender, Reward args)
    {
        SaveLoadData.instance.AddCoins(coinsForReward);
        SaveLoadData.instance.CallMoneyChangeEvent();
        coinsForReward = 0;
    }

    void HandleRewardedClosed(object sender, EventArgs args)
    {
        LoadRewardedAd();
    }
}
