using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side banner view behind the plugin's banner API. The two CreateBannerView overloads
    /// differ only in placement: a preset AdPosition anchor or explicit x and y. Load results and
    /// display changes come through the events, not return values.
    /// </summary>
    public interface IBannerClient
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

        // Creates a banner view with the specified position.
        void CreateBannerView(string adUnitId, Api.AdSize adSize, Api.AdPosition position);

        // Creates a banner view with the specified position.
        void CreateBannerView(string adUnitId, Api.AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(Api.AdRequest request);

        // Shows the banner view on the screen.
        void ShowBannerView();

        // Hides the banner view from the screen.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
