using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Keeps the banner, the interstitial and the rewarded video loaded for the whole game, and counts
/// the rewarded views left today: five a day, saved, renewed when the date changes.
/// </summary>
public class AdvertisementManager : MonoBehaviour
{
    public static AdvertisementManager instance;

    const string idBanner = "banner";
    const string idInterstitial = "interstitial";
    const string idRewardBasedVideo = "rewarded";
    const int numberWatchMax = 5;

    public BannerView bannerView;
    public InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideoAd;
    public int numberWatchDay;
    string dayWatch;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        LoadNumberWatchDay();

        bannerView = new BannerView(idBanner, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        RequestInterstitial();
        rewardBasedVideoAd = new RewardBasedVideoAd();
        rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestRewardBasedVideo();
    }

    void LoadNumberWatchDay()
    {
        dayWatch = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("AdvertisementManagerdayWatch") != dayWatch)
        {
            PlayerPrefs.SetString("AdvertisementManagerdayWatch", dayWatch);
            PlayerPrefs.SetInt("AdvertisementManagernumberWatchDay", numberWatchMax);
        }
        numberWatchDay = PlayerPrefs.GetInt("AdvertisementManagernumberWatchDay");
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(idInterstitial);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void RequestRewardBasedVideo()
    {
        rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), idRewardBasedVideo);
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        numberWatchDay--;
        PlayerPrefs.SetInt("AdvertisementManagernumberWatchDay", numberWatchDay);
        ControlAdvertisementGamePlay.instance.ShowReward();
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }
}
