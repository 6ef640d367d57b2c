using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side interstitial. It takes no size or position; IsLoaded lets callers check
    /// readiness before ShowInterstitial, and outcomes arrive through the events.
    /// </summary>
    public interface IInterstitialClient
    {
        // Invoked when an ad request has successfully loaded an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // Invoked when an ad request failed to load.
        event EventHandler<Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Invoked when the ad is displayed over the entire screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Invoked when the ad has returned control to the application after it
        // is dismissed.
        event EventHandler<EventArgs> OnAdClosed;

        // Invoked when the user is about to return to the application after an ad
        // click.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(Api.AdRequest request);

        // Returns true if the ad has loaded.
        bool IsLoaded();

        // Displays the interstitial ad on the screen.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}
