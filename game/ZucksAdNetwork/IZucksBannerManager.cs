/*
 * Contract shared by the Android and dummy banner managers. ZucksAdNetworkBanner picks one of them
 * in Awake and drives it through these three calls and events.
 */
using System;

namespace ZucksAdNetwork
{
    /// <summary>
    /// ZucksBanner インターフェイス
    /// </summary>
    internal interface IZucksBannerManager
    {
        event EventHandler<EventArgs> OnReceiveAd;
        event EventHandler<EventArgs> OnTapAd;
        event EventHandler<EventArgs> OnFailAd;

        /// <summary>
        /// In the Android implementation, any call after DestroyBanner throws, because its Java
        /// object has been cleared.
        /// </summary>
        void LoadBanner(string frameId, PositionX x, PositionY y, AdSizeType adSizeType, bool sizeAdjust, string unityVersion, string pluginVersion);
        void HideBanner();
        void DestroyBanner();
    }
}
