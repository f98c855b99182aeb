using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour {

    public delegate void AdClosed();
    public delegate void AdFinished();

    [SerializeField]
    [Header("Ad Ids")]
    private string iosUnityAdUnitId;
    [SerializeField]
    private string androidUnityAdUnitId;

    [SerializeField]
    private string iosAdMobId;
    [SerializeField]
    private string androidAdMobId;

    [SerializeField]
    private string iosAdMobRewardedId;
    [SerializeField]
    private string androidAdMobRewardedId;

    [SerializeField]
    private string defaultZone = "defaultZone";
    [SerializeField]
    private string rewardedZone = "rewardedVideoZone";

    [Header("intervals")]
    [SerializeField]
    private int showFirstAdInterval = 1;
    [SerializeField]
    private int showNextAdInterval = 3;

    [SerializeField]
    private float rewardDelay = 60f;
    [SerializeField]
    private float minAdDelay = 102.3f;

    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardedAdMob;

    private int numAdsShowed;
    private float gamesWithoutAds;
    private float lastAdTime;

    private AdClosed adClosedDelegate;
    private AdFinished rewardedAdFinishedDelegate;
    private AdClosed rewardedAdClosedDelegate;


    private enum AdResult {
        None,
        AdClosed,
        AdFailedToLoad
    }

    private enum RewardedAdResult {
        None,
        RewardedAdFailedToLoad,
        RewardedAdClosed,
    }

    private AdResult adResult;
    private RewardedAdResult rewardedAdResult;
    private bool rewardedAdFinished;

    private void Awake() {
        InitRewardedAdMob();
    }

    private void InitRewardedAdMob() {
        this.rewardedAdMob = RewardBasedVideoAd.Instance;
        this.rewardedAdMob.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        this.rewardedAdMob.OnAdRewarded += HandleRewardBasedVideoRewarded;
        this.rewardedAdMob.OnAdClosed += HandleRewardBasedVideoClosed;
        this.rewardedAdMob.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    private void Start() {
        LoadAdmobAd();
        LoadAdmobRewardedAd();
    }

    private void LoadAdmobRewardedAd() {
#if UNITY_ANDROID
        string adUnitId = androidAdMobRewardedId;
#elif UNITY_IPHONE
        string adUnitId = iosAdMobRewardedId;
#else
        string adUnitId = null;
#endif

        if (adUnitId == null) {
            return;
        }

        AdRequest request = new AdRequest.Builder().Build();
        rewardedAdMob.LoadAd(request, adUnitId);
    }

    private void LoadAdmobAd() {
        if (interstitial != null) {
            interstitial.OnAdFailedToLoad -= OnAdmobAdFailedToLoad;
            interstitial.OnAdClosed -= OnAdmobAdClosed;
        } 

        AdRequest request = new AdRequest.Builder().Build();

#if UNITY_ANDROID
        string adUnitId = androidAdMobId;
#elif UNITY_IPHONE
        string adUnitId = iosAdMobId;
#else
        string adUnitId = null;
#endif
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdFailedToLoad += OnAdmobAdFailedToLoad;
        interstitial.OnAdClosed += OnAdmobAdClosed;
        interstitial.LoadAd(request);
    }

    private void OnAdmobAdClosed(object sender, EventArgs args) {
        adResult = AdResult.AdClosed;
    }

    private void OnAdmobAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        adResult = AdResult.AdFailedToLoad;
    }

    private void Update() {
        if (adResult == AdResult.AdClosed) {
            if (adClosedDelegate != null) {
                adClosedDelegate();
                adClosedDelegate = null;
            }
            StartCoroutine(InvokeDelayed(1f, LoadAdmobAd));
            adResult = AdResult.None;
        } else if (adResult == AdResult.AdFailedToLoad) {
            StartCoroutine(InvokeDelayed(1f, LoadAdmobAd));
            adResult = AdResult.None;
        }

        if (rewardedAdResult == RewardedAdResult.RewardedAdClosed) {
            if (rewardedAdFinished) {
                if (rewardedAdFinishedDelegate != null) {
                    rewardedAdFinishedDelegate();
                }
            } else {
                if (rewardedAdClosedDelegate != null) {
                    rewardedAdClosedDelegate();
                }
            }
            rewardedAdFinishedDelegate = null;
            rewardedAdClosedDelegate = null;
            rewardedAdResult = RewardedAdResult.None;

            StartCoroutine(InvokeDelayed(1f, LoadAdmobRewardedAd));
        }
        else if (rewardedAdResult == RewardedAdResult.RewardedAdFailedToLoad) {
            rewardedAdResult = RewardedAdResult.None;

            StartCoroutine(InvokeDelayed(1f, LoadAdmobRewardedAd));
        }
    }

    private IEnumerator InvokeDelayed(float delay, Action action) {
        yield return new WaitForSeconds(delay);
        action();
    }

    public void CanLoadAd() {

    }

    public bool CanShowAd(AdClosed adClosedDelegate) {
        if (Game.Profile.AdsRemoved) {
            return false;
        }

        if (Time.unscaledTime - lastAdTime < minAdDelay) {
            return false;
        }
        gamesWithoutAds++;

        Debug.Log("Showing ad: interstitial: " + interstitial + " delegate: " + adClosedDelegate);

        if ((numAdsShowed == 0 && showFirstAdInterval <= gamesWithoutAds) || 
            (numAdsShowed > 0 && showNextAdInterval <= gamesWithoutAds)) {

            if (interstitial.IsLoaded()) {
                lastAdTime = Time.unscaledTime;

                numAdsShowed++;
                gamesWithoutAds = 0;

                this.adClosedDelegate = adClosedDelegate;
                interstitial.Show();
                return true;
            } 
            return false;
        }
        return false;
    }

    public bool ShowRewardedAd(AdFinished adFinishedDelegate, AdClosed adClosedDelegate) {
        if (rewardedAdMob.IsLoaded()) {
            rewardedAdFinishedDelegate = adFinishedDelegate;
            rewardedAdClosedDelegate = adClosedDelegate;
            rewardedAdFinished = false;
            rewardedAdMob.Show();
            return true;
        }
        return false;
    }

    public bool IsRewardedAdReady() {
        return rewardedAdMob.IsLoaded();
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        rewardedAdResult = RewardedAdResult.RewardedAdFailedToLoad;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        rewardedAdResult = RewardedAdResult.RewardedAdClosed;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        rewardedAdFinished = true;
        rewardedAdResult = RewardedAdResult.RewardedAdClosed;
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        rewardedAdResult = RewardedAdResult.RewardedAdClosed;
    }
}
