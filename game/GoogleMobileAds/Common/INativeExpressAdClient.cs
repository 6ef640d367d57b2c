using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side native express ad view, shaped like IBannerClient: its create overloads take a
    /// preset AdPosition or explicit x and y, and load and display changes arrive through the
    /// events.
    /// </summary>
    public interface INativeExpressAdClient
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

        // Create a native express ad view with the specified position.
        void CreateNativeExpressAdView(string adUnitId, Api.AdSize adSize, Api.AdPosition position);

        // Create a native express ad view with the specified position.
        void CreateNativeExpressAdView(string adUnitId, Api.AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(Api.AdRequest request);

        // Shows the native express ad view on the screen.
        void ShowNativeExpressAdView();

        // Hides the native express ad view from the screen.
        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
