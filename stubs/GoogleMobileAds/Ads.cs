// Stand-in for the Google Mobile Ads service: an ad loads at once when it has an ad unit id, and a shown
// ad prints that it is shown and closes at once (a rewarded video is watched to its end first).
using System;

namespace GoogleMobileAds.Api {

    public class AdRequest {

        public class Builder {

            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs {
    }

    public class Reward : EventArgs {
    }

    public class InterstitialAd {

        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (!loaded && OnAdFailedToLoad != null) {
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
            }
        }

        public bool IsLoaded() {
            return loaded;
        }

        public void Show() {
            if (!loaded) {
                return;
            }
            loaded = false;
            Console.WriteLine("[ads] interstitial " + adUnitId + " shown");
            if (OnAdClosed != null) {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }

    public class RewardBasedVideoAd {

        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        private string adUnitId;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId) {
            this.adUnitId = string.IsNullOrEmpty(adUnitId) ? null : adUnitId;
            if (this.adUnitId == null && OnAdFailedToLoad != null) {
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
            }
        }

        public bool IsLoaded() {
            return adUnitId != null;
        }

        public void Show() {
            if (adUnitId == null) {
                return;
            }
            Console.WriteLine("[ads] rewarded video " + adUnitId + " shown and watched");
            adUnitId = null;
            if (OnAdRewarded != null) {
                OnAdRewarded(this, new Reward());
            }
            if (OnAdClosed != null) {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
