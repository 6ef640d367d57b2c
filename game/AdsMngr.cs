/*
 * Shows Google Mobile Ads interstitials through static calls, and requests a new ad after every
 * show attempt, whether or not one was loaded.
 */
using UnityEngine;

public class AdsMngr {
	private static int endCount;
	static public void RequestInterstitial()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
	static private GoogleMobileAds.Api.InterstitialAd interstitial = null;
	static public void ShowInterstitial(){
		if(interstitial!=null && interstitial.IsLoaded()){
			interstitial.Show();
		}
		RequestInterstitial();
	}
	static public void ShowInterstitial0(){
		// endCount runs 1, 2, 3, 4, 0, so only every fifth call reaches ShowInterstitial.
		endCount=(endCount+1)%5;
		if(endCount==0)
			ShowInterstitial();
	}
}
