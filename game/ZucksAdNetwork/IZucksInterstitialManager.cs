/*
 * Contract for the interstitial managers. ZucksAdNetworkInterstitial chooses the Android or dummy
 * implementation in Awake, calls these four methods and re-raises the seven events as its own.
 */
using System;
using UnityEngine;

namespace ZucksAdNetwork
{
    /// <summary>
    /// ZucksInterstitial インターフェイス
    /// </summary>
    internal interface IZucksInterstitialManager
    {
        event EventHandler<EventArgs> OnReceiveAd;
        event EventHandler<EventArgs> OnLoadFailAd;
        event EventHandler<EventArgs> OnShowAd;
        event EventHandler<EventArgs> OnShowFailAd;
        event EventHandler<EventArgs> OnCancelDisplayRate;
        event EventHandler<EventArgs> OnTapAd;
        event EventHandler<EventArgs> OnDismissAd;

        /// <summary>
        /// This method name is spelled the same way in every implementation and caller, so renaming
        /// it means changing all of them at once.
        /// </summary>
        void LoadIntetrstitial(string frameId, string unityVersion, string pluginVersion);
        void ShowInterstitial();
        void DismissInterstitial();
        void DestroyInterstitial();
    }
}
