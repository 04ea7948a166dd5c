using System;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The studio's services: analytics events, the banner, interstitial and rewarded ads, and the
/// privacy, terms, contact and rating links. Sits on the "Brandings" object of the Boot scene and
/// is kept across the scene load.
/// </summary>
public class brandings : MonoBehaviour
{
    public enum firebaseTasks { start_Level, complete_Level, use_Hint, use_Hint_Vid, purchase_IAP }
    public enum firebaseValues { level, iap }

    public static brandings instance;

    public string banner_id = "banner";
    public string interstitial_id = "interstitial";
    public string reward_id = "rewarded";
    public string privacy_link = "https://studio.example/privacy";
    public string terms_link = "https://studio.example/terms";
    public string rate_link = "market://details?id=example.wordgrid";
    // The support mail address; SendMailScript mails to it.
    public string contact_link = "support@studio.example";

    private BannerView banner;
    private InterstitialAd interstitial;
    private Action rewarded_action;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        interstitial = new InterstitialAd(interstitial_id);
        interstitial.LoadAd(new AdRequest());
        RewardBasedVideoAd.Instance.OnAdRewarded += on_rewarded;
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest(), reward_id);
    }

    public void FirebaseEvent(firebaseTasks task, firebaseValues value, int amount)
    {
        FirebaseAnalytics.LogEvent(task.ToString(), value.ToString(), amount);
    }

    public void show_banner()
    {
        if (user_data.Instance.adsDissabled)
        {
            return;
        }
        destroy_banner();
        banner = new BannerView(banner_id);
        banner.LoadAd(new AdRequest());
    }

    public void destroy_banner()
    {
        if (banner != null)
        {
            banner.Destroy();
            banner = null;
        }
    }

    public void show_inter()
    {
        if (user_data.Instance.adsDissabled)
        {
            return;
        }
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            interstitial.LoadAd(new AdRequest());
        }
    }

    /// <summary>
    /// rewarded runs when the video rewards the player; failed at once when no video can be shown.
    /// </summary>
    public void show_reward_ad(Action rewarded, Action failed)
    {
        if (RewardBasedVideoAd.Instance.IsLoaded())
        {
            rewarded_action = rewarded;
            RewardBasedVideoAd.Instance.Show();
        }
        else
        {
            failed();
            RewardBasedVideoAd.Instance.LoadAd(new AdRequest(), reward_id);
        }
    }

    void on_rewarded(object sender, Reward reward)
    {
        Action action = rewarded_action;
        rewarded_action = null;
        if (action != null)
        {
            action();
        }
    }

    public void privacy_btn()
    {
        Application.OpenURL(privacy_link);
    }

    public void terms_btn()
    {
        Application.OpenURL(terms_link);
    }

    public void contact_btn()
    {
        Application.OpenURL("mailto:" + contact_link);
    }

    /// <summary>
    /// Records that the player rated, which user_data.Create and Rating_btn_disabler read.
    /// </summary>
    public void rate_btn()
    {
        user_data.Instance.rated = 1;
        PlayerPrefs.SetInt("rated", 1);
        Application.OpenURL(rate_link);
    }
}
