/*
 * Loads a Google Mobile Ads interstitial and a bottom banner, and records when Chartboost displays
 * its interstitial. Awake builds both requests with the test device and starts loading. A show
 * request made before the interstitial loads is deferred until HandleAdLoaded runs. OnDestroy
 * destroys both ads and unhooks the Chartboost event.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdsScript : MonoBehaviour {

	public string Interstitialad = string.Empty;
	public string testDevice = string.Empty;
	private InterstitialAd interstitial;
	private BannerView BannerAd;
	private AdRequest request;
	private AdRequest bannerRequest;
	private bool loaded;
	/// <summary>
	/// Set when an interstitial show is requested before loading completes.
	/// </summary>
	private bool showOnLoad;
	private bool ChartboostShown;

	// Use this for initialization
	void Awake () {
		interstitial = new InterstitialAd(Interstitialad);
		request = new AdRequest.Builder().AddTestDevice(testDevice).Build();
		interstitial.OnAdLoaded += HandleAdLoaded;
		interstitial.LoadAd(request);
		ChartboostShown = false;
		// The Chartboost event is static, so it is unsubscribed in OnDestroy.
		ChartboostSDK.Chartboost.didDisplayInterstitial += ChartBoostShownFunc;
		BannerAd = new BannerView("ca-app-pub-0000000000000000/0000000000",AdSize.Banner, AdPosition.Bottom);
		bannerRequest = new AdRequest.Builder().AddTestDevice(testDevice).Build();
		BannerAd.LoadAd(bannerRequest);
	}
	public void HandleAdLoaded(object sender,System.EventArgs arg){
		loaded  = true;
		if (showOnLoad) {
			showinterstitial ();
		}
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
	/// An interstitial that has not loaded yet is shown once it has.
	/// </summary>
	public void showinterstitial(){
		print ("showing the ad adadadad");
		// If called before load, showOnLoad becomes true and nothing shows. HandleAdLoaded then
		// calls again, which shows the ad and clears showOnLoad.
		showOnLoad = !loaded;
		if (loaded) {
			interstitial.Show();
		}
	}
	public void showBanner(){
		BannerAd.Show ();
	}
	// Update is called once per frame
	void Update () {

	}
	void  OnDestroy(){
		print ("banner destroyed");

		interstitial.Destroy ();
		BannerAd.Destroy ();
		ChartboostSDK.Chartboost.didDisplayInterstitial -= ChartBoostShownFunc;
	}
}
