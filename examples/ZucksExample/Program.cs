// Example: a game using the Zucks ad plug-in. This program does the engine's part: it creates a
// GameObject, adds the banner and the interstitial, sets their frame ids as Unity's serializer
// would, calls their methods and prints the events that arrive.
using System;
using UnityEngine;
using ZucksAdNetwork;

class Program
{
    static void Main()
    {
        ZucksAdNetworkLog.Show();

        var ads = new GameObject("Ads");
        var banner = ads.AddComponent<ZucksAdNetworkBanner>();
        Host.Serialize(banner, "frameId.android", "banner-frame");
        banner.OnReceiveAd += (s, e) => Console.WriteLine("banner: OnReceiveAd");
        banner.OnTapAd += (s, e) => Console.WriteLine("banner: OnTapAd");
        banner.OnFailAd += (s, e) => Console.WriteLine("banner: OnFailAd");

        var interstitial = ads.AddComponent<ZucksAdNetworkInterstitial>();
        Host.Serialize(interstitial, "frameId.android", "interstitial-frame");
        interstitial.OnReceiveAd += (s, e) => Console.WriteLine("interstitial: OnReceiveAd");
        interstitial.OnLoadFailAd += (s, e) => Console.WriteLine("interstitial: OnLoadFailAd");
        interstitial.OnShowAd += (s, e) => Console.WriteLine("interstitial: OnShowAd");
        interstitial.OnShowFailAd += (s, e) => Console.WriteLine("interstitial: OnShowFailAd");
        interstitial.OnCancelDisplayRate += (s, e) => Console.WriteLine("interstitial: OnCancelDisplayRate");
        interstitial.OnTapAd += (s, e) => Console.WriteLine("interstitial: OnTapAd");
        interstitial.OnDismissAd += (s, e) => Console.WriteLine("interstitial: OnDismissAd");

        banner.Show();
        net.zucks.unity.ZucksUnityAdBanner.Tap();
        banner.Hide();

        interstitial.Load();
        interstitial.Show();
        net.zucks.unity.ZucksUnityAdInterstitial.Tap();
        interstitial.Dismiss();

        UnityEngine.Object.Destroy(ads);
        Host.Frame();
        ZucksAdNetworkLog.Hide();
    }
}
