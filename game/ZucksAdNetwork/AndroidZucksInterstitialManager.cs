/*
 * Android side of the interstitial interface, wrapping one Java interstitial object that the
 * constructor creates. Load, show and dismiss are forwarded to that object by Java method name.
 * Seven Java listener callbacks come back into this proxy, and each raises its matching C# event.
 * Load is the call that hands this proxy to Java as the listener.
 */
using UnityEngine;
using System;

namespace ZucksAdNetwork
{
    /// <summary>
    /// Android用 ZucksInterstitial 実装クラス
    /// </summary>
    public class AndroidZucksInterstitialManager : AndroidJavaProxy, IZucksInterstitialManager
    {
        /// <summary>
        /// The empty default handlers let every callback below raise its event without a null
        /// check.
        /// </summary>
        public event EventHandler<EventArgs> OnReceiveAd = delegate { };
        public event EventHandler<EventArgs> OnLoadFailAd = delegate { };
        public event EventHandler<EventArgs> OnShowAd = delegate { };
        public event EventHandler<EventArgs> OnShowFailAd = delegate { };
        public event EventHandler<EventArgs> OnCancelDisplayRate = delegate { };
        public event EventHandler<EventArgs> OnTapAd = delegate { };
        public event EventHandler<EventArgs> OnDismissAd = delegate { };

        private AndroidJavaObject interstitial;

        /// <summary>
        /// The base constructor names the Java listener interface, and Java finds the callback
        /// methods below by their exact lowercase names.
        /// </summary>
        public AndroidZucksInterstitialManager() : base("net.zucks.unity.UnityAdInterstitialListener")
        {
            interstitial = new AndroidJavaObject("net.zucks.unity.ZucksUnityAdInterstitial");
        }

        public void LoadIntetrstitial(string frameId, string unityVersion, string pluginVersion)
        {
            // Passing this registers the proxy as the Java listener for this load.
            interstitial.Call("loadInterstitial", frameId, this, unityVersion, pluginVersion);
        }

        public void ShowInterstitial()
        {
            interstitial.Call("showInterstitial");
        }

        public void DismissInterstitial()
        {
            interstitial.Call("dismissInterstitial");
        }

        public void DestroyInterstitial()
        {
            // This sends the same Java call as DismissInterstitial and then drops the reference,
            // so any later call on this manager throws a NullReferenceException.
            interstitial.Call("dismissInterstitial");
            interstitial = null;
        }

        /// <summary>
        /// The Java listener callbacks start here, and each one raises its event with this manager
        /// as sender and empty args.
        /// </summary>
        public void onReceiveAd()
        {
            OnReceiveAd(this, EventArgs.Empty);
        }

        public void onLoadFailAd()
        {
            OnLoadFailAd(this, EventArgs.Empty);
        }

        public void onShowAd()
        {
            OnShowAd(this, EventArgs.Empty);
        }

        public void onShowFailAd()
        {
            OnShowFailAd(this, EventArgs.Empty);
        }

        public void onCancelDisplayRate()
        {
            OnCancelDisplayRate(this, EventArgs.Empty);
        }

        public void onTapAd()
        {
            OnTapAd(this, EventArgs.Empty);
        }

        public void onDismissAd()
        {
            OnDismissAd(this, EventArgs.Empty);
        }
    }
}
