// Stand-in for the Zucks Android SDK's Java class net.zucks.unity.ZucksUnityAdBanner, reached
// through the engine stand-in's Android bridge. A plain ad stand-in: it answers through the listener
// proxy it is handed, an ad for a frame id and a failure where the frame id is empty.
using UnityEngine;

namespace net.zucks.unity
{
    public class ZucksUnityAdBanner
    {
        // The banner on the screen, if any: the host taps it through Tap.
        public static ZucksUnityAdBanner Showing;
        public int X, Y;
        AndroidJavaProxy m_Listener;

        public void showBanner(string frameId, int x, int y, AndroidJavaProxy listener, bool sizeAdjust, string unityVersion, string pluginVersion)
        {
            m_Listener = listener;
            if (string.IsNullOrEmpty(frameId))
            {
                listener.Invoke("onFailure", new object[0]);
                return;
            }
            X = x; Y = y;
            Showing = this;
            listener.Invoke("onReceiveAd", new object[0]);
        }

        public void hideBanner() { if (Showing == this) Showing = null; }

        public void destroyBanner() { hideBanner(); m_Listener = null; }

        // The user taps the banner on the screen.
        public static void Tap() { if (Showing != null) Showing.m_Listener.Invoke("onTapAd", new object[0]); }
    }
}
