using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side native ad loader; LoadAd returns nothing, so results come only through the two
    /// events.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Invoked when a native ad fails to load.
        event EventHandler<Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Invoked once the triggered ad has loaded.
        event EventHandler<Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads a native ad using the specified ad request.
        void LoadAd(Api.AdRequest request);
    }
}
