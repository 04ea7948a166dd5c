// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No ad is ever filled here: the
// banner and interstitial only log that they were asked, and the rewarded video is never loaded
// unless a test's own call gives it a fill.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
    public class Reward : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;
        public BannerView(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Debug.Log("Ads: banner " + adUnitId + " asked for, no fill"); }
        public void Destroy() { Debug.Log("Ads: banner " + adUnitId + " destroyed"); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Debug.Log("Ads: interstitial " + adUnitId + " asked for, no fill"); }
        public bool IsLoaded() { return false; }
        public void Show() { }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool filled;
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) { Debug.Log("Ads: rewarded video " + adUnitId + " asked for" + (filled ? "" : ", no fill")); }
        public bool IsLoaded() { return filled; }
        public void Show()
        {
            if (!filled) return;
            filled = false;
            OnAdRewarded?.Invoke(this, new Reward());
        }
        /// <summary>For a test's own call only: the next Show plays and rewards.</summary>
        public void GiveFill() { filled = true; }
    }
}
