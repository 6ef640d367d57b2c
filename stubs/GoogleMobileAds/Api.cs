// Stand-in for the Google Mobile Ads plug-in types that the game uses and the repository lacks.
// A plain ad stand-in: no network, an interstitial loads at once and showing it is only logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        readonly string m_AdUnitId;
        bool m_Loaded;

        public InterstitialAd(string adUnitId) { m_AdUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            m_Loaded = true;
            Debug.Log("Interstitial loaded: " + m_AdUnitId);
        }

        public bool IsLoaded() { return m_Loaded; }

        // A shown ad is used up.
        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            Debug.Log("Interstitial shown: " + m_AdUnitId);
        }
    }
}
