using UnityEngine;
using GoogleMobileAds.Api;
using System;

/// <summary>
/// Loads a Google Mobile Ads interstitial and a bottom banner on start, and tracks whether
/// Chartboost has displayed an interstitial.
/// </summary>
public class AdsScript : MonoBehaviour {

	public string Interstitialad = string.Empty;
	public string testDevice = string.Empty;
	private InterstitialAd interstitial;
	private BannerView BannerAd;
	private AdRequest request;
	private AdRequest request1;
	private bool loaded;
	private bool ChartboostShown;

	// Use this for initialization
	void Start () {
		interstitial = new InterstitialAd(Interstitialad);
		request = new AdRequest.Builder().AddTestDevice(testDevice).Build();
		interstitial.LoadAd(request);
		// The load handler is attached after LoadAd, so a load finishing before this line is not
		// seen.
		interstitial.OnAdLoaded += Handleadloaded;
		ChartboostShown = false;
		ChartboostSDK.Chartboost.didDisplayInterstitial += ChartBoostShownFunc;
		BannerAd = new BannerView("ca-app-pub-0000000000000000/0000000000",AdSize.Banner, AdPosition.Bottom);
		request1 = new AdRequest.Builder().AddTestDevice(testDevice).Build();
		BannerAd.LoadAd(request1);
	}
	public void Handleadloaded(object sender,System.EventArgs arg){
		// Sets loaded to false, not true; nothing shown here reads it.
		loaded  = false;
	}

	public void showChartboostInterstitial(){
		print ("show chartboost");
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameOver);
	}

	private void ChartBoostShownFunc(ChartboostSDK.CBLocation location){
		print ("Chart Boost Shown");
		ChartboostShown = true; 
	}
	public bool IsChartboostShown(){
		return ChartboostShown;
	}
	/// <summary>
	/// Interstitial.Show is called without checking that the ad has loaded.
	/// </summary>
	public void showinterstitial(){
		print ("showing the ad adadadad");
		interstitial.Show();
	}
	public void showBanner(){
		BannerAd.Show ();
	}
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// Only the interstitial is destroyed; the banner is left as is.
	/// </summary>
	void  OnDestroy(){
		print ("banner destroyed");

		interstitial.Destroy ();
	}
}
