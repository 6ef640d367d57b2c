// Stand-in for the Zucks Android SDK's Java class net.zucks.unity.ZucksUnityAdInterstitial, reached
// through the engine stand-in's Android bridge. A plain ad stand-in that answers through the
// listener proxy it is handed: an ad for a frame id, a load failure where the frame id is empty.
using UnityEngine;

namespace net.zucks.unity
{
    public class ZucksUnityAdInterstitial
    {
        // The interstitial on the screen, if any: the host taps it through Tap.
        public static ZucksUnityAdInterstitial Showing;
        // Share of shows, in percent, that the frame's display rate lets through.
        public static int DisplayRate = 100;
        AndroidJavaProxy m_Listener;
        bool m_Loaded;

        void Say(string callback) { m_Listener.Invoke(callback, new object[0]); }

        public void loadInterstitial(string frameId, AndroidJavaProxy listener, string unityVersion, string pluginVersion)
        {
            m_Listener = listener;
            m_Loaded = !string.IsNullOrEmpty(frameId);
            Say(m_Loaded ? "onReceiveAd" : "onLoadFailAd");
        }

        public void showInterstitial()
        {
            if (!m_Loaded) { if (m_Listener != null) Say("onShowFailAd"); return; }
            if (Random.Range(0, 100) >= DisplayRate) { Say("onCancelDisplayRate"); return; }
            m_Loaded = false;
            Showing = this;
            Say("onShowAd");
        }

        public void dismissInterstitial()
        {
            if (Showing != this) return;
            Showing = null;
            Say("onDismissAd");
        }

        // The user taps the interstitial on the screen.
        public static void Tap() { if (Showing != null) Showing.Say("onTapAd"); }
    }
}
