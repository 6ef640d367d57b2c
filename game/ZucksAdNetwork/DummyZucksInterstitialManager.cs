/*
 * Interstitial manager used when not running on Android. Load, show, dismiss and destroy each just
 * write a debug log line. The seven events exist only to meet the interface, so code waiting on
 * OnReceiveAd or OnDismissAd never gets a callback.
 */
using System;
using UnityEngine;

namespace ZucksAdNetwork
{
    /// <summary>
    /// 予期しないプラットフォーム用 ZucksInterstitial実装クラス
    /// </summary>
    public class DummyZucksInterstitialManager : IZucksInterstitialManager
    {
        /// <summary>
        /// None of these events is raised here, and the empty handlers mirror the other
        /// implementation's declarations.
        /// </summary>
        public event EventHandler<EventArgs> OnReceiveAd = delegate { };
        public event EventHandler<EventArgs> OnLoadFailAd = delegate { };
        public event EventHandler<EventArgs> OnShowAd = delegate { };
        public event EventHandler<EventArgs> OnShowFailAd = delegate { };
        public event EventHandler<EventArgs> OnCancelDisplayRate = delegate { };
        public event EventHandler<EventArgs> OnTapAd = delegate { };
        public event EventHandler<EventArgs> OnDismissAd = delegate { };

        /*
         * Interstitial広告読み込み.
         */
        public void LoadIntetrstitial(string frameId, string unityVersion, string pluginVersion)
        {
            // The frame id and both version arguments are ignored.
            Debug.Log("Dummy Load Interstitial");
        }

        public void ShowInterstitial()
        {
            Debug.Log("Dummy Show Interstitial");
        }

        public void DismissInterstitial()
        {
            Debug.Log("Dummy Dismiss Interstitial");
        }

        public void DestroyInterstitial()
        {
            Debug.Log("Dummy Destroy Interstitial");
        }
    }
}
