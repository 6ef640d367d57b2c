/*
 * Bridges the banner interface to a Java banner object on Android. The constructor creates that
 * object, and LoadBanner, HideBanner and DestroyBanner forward to it by Java method name. The Java
 * side then calls back into this proxy, which raises the matching C# events.
 */
using UnityEngine;
using System;

namespace ZucksAdNetwork
{
    /// <summary>
    /// Android用 ZucksBanner実装クラス
    /// </summary>
    internal class AndroidZucksBannerManager : AndroidJavaProxy, IZucksBannerManager
    {
        /// <summary>
        /// Each event starts with an empty handler, so raising it never hits a null delegate even
        /// when nothing has subscribed.
        /// </summary>
        public event EventHandler<EventArgs> OnReceiveAd = delegate { };
        public event EventHandler<EventArgs> OnTapAd = delegate { };
        public event EventHandler<EventArgs> OnFailAd = delegate { };

        private AndroidJavaObject banner;

        /// <summary>
        /// The base constructor names the Java listener interface this proxy implements, and Java
        /// finds the lowercase callback methods below by their exact names.
        /// </summary>
        public AndroidZucksBannerManager() : base("net.zucks.unity.UnityAdBannerListener")
        {
            banner = new AndroidJavaObject("net.zucks.unity.ZucksUnityAdBanner");
        }

        public void LoadBanner(string frameId, PositionX x, PositionY y, AdSizeType adSizeType, bool sizeAdjust, string unityVersion, string pluginVersion)
        {
            // The enums go over as their ordinal ints, so CENTER and BOTTOM become 1 and 2, and
            // this object is passed as the listener.
            banner.Call("showBanner", frameId, (int)x, (int)y, this, sizeAdjust, unityVersion, pluginVersion);
        }

        public void HideBanner()
        {
            banner.Call("hideBanner");
        }

        public void DestroyBanner()
        {
            banner.Call("destroyBanner");
            // Once the field is cleared, any later call on this manager throws a
            // NullReferenceException, so destroy must be the last call.
            banner = null;
        }

        /// <summary>
        /// Java calls this when an ad is received, and the method name must match the listener
        /// method exactly.
        /// </summary>
        public void onReceiveAd()
        {
            OnReceiveAd(this, EventArgs.Empty);
        }

        public void onTapAd()
        {
            OnTapAd(this, EventArgs.Empty);
        }

        public void onFailure()
        {
            OnFailAd(this, EventArgs.Empty);
        }

    }
}
