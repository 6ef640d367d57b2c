using System;
using System.Collections.Generic;
using System.Linq;
using net.zucks.unity;
using UnityEngine;
using Xunit;
using ZucksAdNetwork;

public class AdTests : EngineTest
{
    readonly List<string> m_Events = new List<string>();

    ZucksAdNetworkBanner Banner(string frameId)
    {
        var banner = new GameObject("Ads").AddComponent<ZucksAdNetworkBanner>();
        Host.Serialize(banner, "frameId.android", frameId);
        EventHandler<EventArgs> note(string name) => (s, e) => m_Events.Add(name + (s == (object)banner ? "" : " from another sender"));
        banner.OnReceiveAd += note("receive");
        banner.OnTapAd += note("tap");
        banner.OnFailAd += note("fail");
        return banner;
    }

    ZucksAdNetworkInterstitial Interstitial(string frameId)
    {
        var ad = new GameObject("Ads").AddComponent<ZucksAdNetworkInterstitial>();
        Host.Serialize(ad, "frameId.android", frameId);
        EventHandler<EventArgs> note(string name) => (s, e) => m_Events.Add(name + (s == (object)ad ? "" : " from another sender"));
        ad.OnReceiveAd += note("receive");
        ad.OnLoadFailAd += note("loadfail");
        ad.OnShowAd += note("show");
        ad.OnShowFailAd += note("showfail");
        ad.OnCancelDisplayRate += note("cancel");
        ad.OnTapAd += note("tap");
        ad.OnDismissAd += note("dismiss");
        return ad;
    }

    [Fact]
    public void BannerShowsAtItsPositionHidesAndGoesWithItsObject()
    {
        var banner = Banner("frame-1");
        banner.Show();
        Assert.Equal((int)PositionX.CENTER, ZucksUnityAdBanner.Showing.X);
        Assert.Equal((int)PositionY.BOTTOM, ZucksUnityAdBanner.Showing.Y);
        ZucksUnityAdBanner.Tap();
        banner.Hide();
        Assert.Null(ZucksUnityAdBanner.Showing);

        banner.Show();
        UnityEngine.Object.Destroy(banner.gameObject);
        Host.Frame();
        Assert.Null(ZucksUnityAdBanner.Showing);
        Assert.Equal(new[] { "receive", "tap", "receive" }, m_Events);
    }

    [Fact]
    public void BannerWithoutFrameIdFails()
    {
        Banner("").Show();
        Assert.Equal(new[] { "fail" }, m_Events);
        Assert.Null(ZucksUnityAdBanner.Showing);
    }

    [Fact]
    public void InterstitialLoadsShowsAndDismisses()
    {
        var ad = Interstitial("frame-2");
        ad.Load();
        ad.Show();
        ZucksUnityAdInterstitial.Tap();
        ad.Dismiss();
        ZucksUnityAdInterstitial.DisplayRate = 0;
        try { ad.Load(); ad.Show(); }
        finally { ZucksUnityAdInterstitial.DisplayRate = 100; }
        Assert.Equal(new[] { "receive", "show", "tap", "dismiss", "receive", "cancel" }, m_Events);
    }

    [Fact]
    public void InterstitialWithoutFrameIdFailsToLoadAndToShow()
    {
        var ad = Interstitial("");
        ad.Load();
        ad.Show();
        Assert.Equal(new[] { "loadfail", "showfail" }, m_Events);
    }

    [Fact]
    public void LogSwitchesTheSdkLog()
    {
        ZucksAdNetworkLog.Show();
        Assert.True(net.zucks.util.ZucksLog.Enabled);
        ZucksAdNetworkLog.Hide();
        Assert.False(net.zucks.util.ZucksLog.Enabled);
    }

    [Fact]
    public void AdsMngrShowsALoadedInterstitialAndRequestsTheNext()
    {
        AdsMngr.ShowInterstitial();
        Log.Clear();
        AdsMngr.ShowInterstitial();
        Assert.Equal(new[] { "Interstitial shown: YOUR_AD_UNIT_ID", "Interstitial loaded: YOUR_AD_UNIT_ID" }, Log);
    }

    [Fact]
    public void AdsMngrShowsOnEveryFifthCallOnly()
    {
        AdsMngr.RequestInterstitial();
        var shownAt = new List<int>();
        for (int call = 1; call <= 10; call++)
        {
            Log.Clear();
            AdsMngr.ShowInterstitial0();
            if (Log.Contains("Interstitial shown: YOUR_AD_UNIT_ID")) shownAt.Add(call);
        }
        Assert.Equal(2, shownAt.Count);
        Assert.Equal(5, shownAt[1] - shownAt[0]);
    }
}
