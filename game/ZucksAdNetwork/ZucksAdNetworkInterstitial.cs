/*
 * MonoBehaviour front end for interstitial ads. Awake caches the Unity version, picks the Android
 * manager on Android or the dummy elsewhere, and relays all seven manager events so handlers
 * receive this component as sender. Load requests an ad using the inspector's android frame id,
 * Show and Dismiss forward to the manager, and OnDestroy tears it down. All of these depend on
 * Awake having run first.
 */
using UnityEngine;
using System;

namespace ZucksAdNetwork
{
    /// <summary>
    /// インタースティシャル起動を行うクラス
    /// </summary>
    public class ZucksAdNetworkInterstitial : MonoBehaviour
    {
        /// <summary>
        /// 広告IDを格納するクラス。
        /// </summary>
        [Serializable]
        internal class FrameId
        {
            [SerializeField]
            internal string android;
            [SerializeField]
            internal string iOS;
        }

        /// <summary>
        /// Subscribers attach here because the manager is private, and the empty handlers keep
        /// raising an event harmless when nothing is attached.
        /// </summary>
        public event EventHandler<EventArgs> OnReceiveAd = delegate { };
        public event EventHandler<EventArgs> OnLoadFailAd = delegate { };
        public event EventHandler<EventArgs> OnShowAd = delegate { };
        public event EventHandler<EventArgs> OnShowFailAd = delegate { };
        public event EventHandler<EventArgs> OnCancelDisplayRate = delegate { };
        public event EventHandler<EventArgs> OnTapAd = delegate { };
        public event EventHandler<EventArgs> OnDismissAd = delegate { };

        [SerializeField]
        private FrameId frameId;

        /// <summary>
        /// Set in Awake and reused by every Load.
        /// </summary>
        private string unityVersion;

        private IZucksInterstitialManager interstitialManager;

        /*
         * Interstitial実装クラス初期化
         */
        void Awake()
        {
            // This is set before any Load can run, because Unity calls Awake first.
            unityVersion = Application.unityVersion;

            // The Android manager needs the Android Java classes; other platforms get the dummy.
            if (Application.platform == RuntimePlatform.Android)
                interstitialManager = new AndroidZucksInterstitialManager();
            else
                interstitialManager = new DummyZucksInterstitialManager();
            // The relays keep the manager's args but replace the sender with this component.
            interstitialManager.OnReceiveAd += (sender, args) => { OnReceiveAd(this, args); };
            interstitialManager.OnLoadFailAd += (sender, args) => { OnLoadFailAd(this, args); };
            interstitialManager.OnShowAd += (sender, args) => { OnShowAd(this, args); };
            interstitialManager.OnShowFailAd += (sender, args) => { OnShowFailAd(this, args); };
            interstitialManager.OnCancelDisplayRate += (sender, args) => { OnCancelDisplayRate(this, args); };
            interstitialManager.OnTapAd += (sender, args) => { OnTapAd(this, args); };
            interstitialManager.OnDismissAd += (sender, args) => { OnDismissAd(this, args); };
        }

        /*
         * Interstitial広告読み込み. 
         */
        public void Load()
        {
            // Only the android id is sent, on every platform.
            string androidFrameId = frameId.android;
            interstitialManager.LoadIntetrstitial(androidFrameId, unityVersion, Settings.PluginVersion);
        }

        /*
         * Interstitial広告表示.
         */
        public void Show()
        {
            // On Android this asks the Java object to display the ad that Load requested.
            interstitialManager.ShowInterstitial();
        }

        /*
         * Interstitial広告非表示
         */
        public void Dismiss()
        {
            interstitialManager.DismissInterstitial();
        }

        void OnDestroy()
        {
            // On Android this dismisses the ad and drops the Java object, so no interstitial call
            // works after the component is destroyed.
            interstitialManager.DestroyInterstitial();
        }
    }
}
