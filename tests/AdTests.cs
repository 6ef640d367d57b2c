/*
 * Drives the Zucks ad components on the Android path and checks three things: the ordered events
 * they raise, the banner and interstitial state in the SDK classes, and the log. Every component
 * built by Banner or Interstitial has each of its events hooked to Note, so m_Events holds names
 * in arrival order, and one expected array checks both order and sender. The SDK classes answer a
 * non-empty frame id with an ad and an empty one with a failure, and their static Showing and Tap
 * let a test act out a user's tap. The last two tests call AdsMngr statics and read only the log.
 */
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

    // Notes an event by name, marked if it arrives from another sender than the component.
    EventHandler<EventArgs> Note(string name, object component)
    {
        // A handler raised with the component as sender adds the bare name, and any other sender
        // adds the suffix, so an expected array of bare names also proves that each event came
        // from its own component.
        return (s, e) => m_Events.Add(name + (s == component ? "" : " from another sender"));
    }

    ZucksAdNetworkBanner Banner(string frameId)
    {
        var banner = new GameObject("Ads").AddComponent<ZucksAdNetworkBanner>();
        // Sets the component's serialized Android frame id, which reaches the SDK; an empty id
        // makes the banner fail or the interstitial fail to load.
        Host.Serialize(banner, "frameId.android", frameId);
        banner.OnReceiveAd += Note("receive", banner);
        banner.OnTapAd += Note("tap", banner);
        banner.OnFailAd += Note("fail", banner);
        return banner;
    }

    ZucksAdNetworkInterstitial Interstitial(string frameId)
    {
        var ad = new GameObject("Ads").AddComponent<ZucksAdNetworkInterstitial>();
        Host.Serialize(ad, "frameId.android", frameId);
        ad.OnReceiveAd += Note("receive", ad);
        ad.OnLoadFailAd += Note("loadfail", ad);
        ad.OnShowAd += Note("show", ad);
        ad.OnShowFailAd += Note("showfail", ad);
        ad.OnCancelDisplayRate += Note("cancel", ad);
        ad.OnTapAd += Note("tap", ad);
        ad.OnDismissAd += Note("dismiss", ad);
        return ad;
    }

    [Fact]
    public void BannerShowsAtItsPositionHidesAndGoesWithItsObject()
    {
        var banner = Banner("frame-1");
        banner.Show();
        // With no position serialized, the banner is expected to reach the SDK at the centre
        // column and the bottom row.
        Assert.Equal((int)PositionX.CENTER, ZucksUnityAdBanner.Showing.X);
        Assert.Equal((int)PositionY.BOTTOM, ZucksUnityAdBanner.Showing.Y);
        // The tap goes through the listener of whichever banner is on the screen, which here
        // raises the component's "tap".
        ZucksUnityAdBanner.Tap();
        banner.Hide();
        Assert.Null(ZucksUnityAdBanner.Showing);

        banner.Show();
        // The destroy takes effect at the next frame; the banner must leave the screen and add no
        // event of its own.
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
        // Random.Range(0, 100) gives 0 to 99, and each of those is at least 0, so a rate of 0
        // cancels every show; under 100 no value reaches the rate.
        ZucksUnityAdInterstitial.DisplayRate = 0;
        // The finally puts the static rate back to 100 even if Load or Show throws.
        try { ad.Load(); ad.Show(); }
        finally { ZucksUnityAdInterstitial.DisplayRate = 100; }
        Assert.Equal(new[] { "receive", "show", "tap", "dismiss", "receive", "cancel" }, m_Events);
    }

    [Fact]
    public void InterstitialWithoutFrameIdFailsToLoadAndToShow()
    {
        // The empty id leaves the interstitial unloaded, so the later Show gets "showfail" rather
        // than a show.
        var ad = Interstitial("");
        ad.Load();
        ad.Show();
        Assert.Equal(new[] { "loadfail", "showfail" }, m_Events);
    }

    [Fact]
    public void AwayFromAndroidTheAdsOnlyLog()
    {
        // EngineTest starts every test on Android; on the editor platform both components only
        // log, so Showing stays null and no event fires.
        Application.platform = RuntimePlatform.WindowsEditor;
        var banner = Banner("frame-1");
        var ad = Interstitial("frame-2");
        banner.Show();
        ad.Load();
        ad.Show();
        Assert.Null(ZucksUnityAdBanner.Showing);
        Assert.Empty(m_Events);
        // An exact match means that nothing else was logged, in this order.
        Assert.Equal(new[] { "Dummy Load Banner", "Dummy Load Interstitial", "Dummy Show Interstitial" }, Log);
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
        // The first call's own logging is cleared, so the assertion sees only the second call: the
        // show, then the load of the next interstitial.
        AdsMngr.ShowInterstitial();
        Log.Clear();
        AdsMngr.ShowInterstitial();
        Assert.Equal(new[] { "Interstitial shown: YOUR_AD_UNIT_ID", "Interstitial loaded: YOUR_AD_UNIT_ID" }, Log);
    }

    [Fact]
    public void AdsMngrShowsOnEveryFifthCallOnly()
    {
        // Loads an interstitial first so that a show can happen within the ten calls.
        AdsMngr.RequestInterstitial();
        var shownAt = new List<int>();
        for (int call = 1; call <= 10; call++)
        {
            Log.Clear();
            AdsMngr.ShowInterstitial0();
            if (Log.Contains("Interstitial shown: YOUR_AD_UNIT_ID")) shownAt.Add(call);
        }
        Assert.Equal(2, shownAt.Count);
        // Exactly two shows five calls apart, such as calls 5 and 10; which call shows first is
        // left open.
        Assert.Equal(5, shownAt[1] - shownAt[0]);
    }
}
