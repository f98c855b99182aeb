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

        protected string adUnitId;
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
            Console.WriteLine("[ads] " + adUnitId + " shown");
            Watched();
            if (OnAdClosed != null) {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        protected virtual void Watched() {
        }
    }

    public class RewardBasedVideoAd : InterstitialAd {

        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private RewardBasedVideoAd() : base(null) {
        }

        public void LoadAd(AdRequest request, string adUnitId) {
            this.adUnitId = adUnitId;
            LoadAd(request);
        }

        protected override void Watched() {
            if (OnAdRewarded != null) {
                OnAdRewarded(this, new Reward());
            }
        }
    }
}
