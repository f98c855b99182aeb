/*
 * Checks scene.Ads. CanShowAd returns whether an interstitial was shown, and its closed delegate
 * runs a frame later. ShowRewardedAd runs either the finished or the closed delegate, depending on
 * whether the reward event fires. The closed and finished fields count these delegate calls across
 * each test.
 */
using Xunit;

public class AdsTests : SceneTest {

    private int closed;
    private int finished;

    private bool Interstitial() {
        return scene.Ads.CanShowAd(() => closed++);
    }

    private bool Rewarded() {
        return scene.Ads.ShowRewardedAd(() => finished++, () => closed++);
    }

    [Fact]
    public void AnInterstitialIsShownAndTheClosedDelegateRunsOnTheNextFrame() {
        // Waiting 103 seconds gets past the minimum delay between interstitials; the delay test
        // shows that 100 seconds does not.
        Scene.Wait(103f);
        Assert.True(Interstitial());
        Assert.Equal(0, closed);
        Scene.Wait(Scene.FRAME);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void NoInterstitialWhenAdsAreRemoved() {
        Game.Profile.AdsRemoved = true;
        Scene.Wait(103f);
        Assert.False(Interstitial());
    }

    [Fact]
    public void NoInterstitialWithinTheMinimumDelay() {
        Scene.Wait(103f);
        Assert.True(Interstitial());
        Scene.Wait(100f);
        Assert.False(Interstitial());
        Assert.False(Interstitial());
        // The third call is refused as well, so the time limit holds even when the count of games
        // would allow an ad.
        Assert.False(Interstitial());
    }

    [Fact]
    public void AfterTheFirstAdEveryThirdGameShowsOne() {
        Scene.Wait(103f);
        Assert.True(Interstitial());
        Scene.Wait(103f);
        Assert.False(Interstitial());
        Assert.False(Interstitial());
        // With the delay long past, the first two calls after the shown ad are refused and the
        // third shows one.
        Assert.True(Interstitial());
    }

    [Fact]
    public void AWatchedRewardedVideoRunsTheFinishedDelegateAndReloads() {
        Assert.True(scene.Ads.IsRewardedAdReady());
        Assert.True(Rewarded());
        Assert.False(scene.Ads.IsRewardedAdReady());
        // One second plus two frames is enough for finished to have run and for a new rewarded ad
        // to be ready again.
        Scene.Wait(1f + 2 * Scene.FRAME);
        Assert.Equal(1, finished);
        Assert.Equal(0, closed);
        Assert.True(scene.Ads.IsRewardedAdReady());
    }

    [Fact]
    public void ARewardedVideoClosedEarlyRunsOnlyTheClosedDelegate() {
        // Unhooking the reward handler makes the video end without a reward, so only the closed
        // path runs.
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.OnAdRewarded -= scene.Ads.HandleRewardBasedVideoRewarded;
        Rewarded();
        Scene.Wait(Scene.FRAME);
        Assert.Equal(0, finished);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void ARewardedVideoAskedTwiceInOneFrameShowsOnce() {
        Assert.True(Rewarded());
        // The second request in the same frame is refused because the first show has used up the
        // loaded ad, as IsRewardedAdReady showed above.
        Assert.False(Rewarded());
    }
}
