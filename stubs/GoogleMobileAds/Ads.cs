// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an interstitial or rewarded ad
// loads on a later frame (an interstitial reports OnAdLoaded); shown, it closes a frame later,
// and a rewarded ad reports its reward before it closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            // The request is ignored and loading always succeeds a frame later; OnAdFailedToLoad
            // is never raised here, unlike the SDK, whose loads can fail.
            Engine.Later(() => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); });
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ads: interstitial " + adUnitId + " shown");
            Engine.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        bool loaded;

        public bool IsLoaded() { return loaded; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            // Loading raises no event here, unlike the SDK's RewardBasedVideoAd, which raises
            // OnAdLoaded.
            Engine.Later(() => loaded = true);
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ads: rewarded video shown");
            Engine.Later(() =>
            {
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        internal static void Reset() { instance = null; }
    }
}
