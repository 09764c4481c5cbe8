// Stand-in for the Google Mobile Ads SDK's classes that the scripts call (the SDK is not rebuilt
// here): it shows no ad, and each call writes a line naming the ad unit and what was done.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		internal readonly List<string> testDevices = new List<string>();

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId)
			{
				request.testDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build()
			{
				return request;
			}
		}

		public override string ToString()
		{
			return "test device " + string.Join(", ", testDevices);
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	public class InterstitialAd
	{
		readonly string adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("Interstitial " + adUnitId + " loaded, " + request);
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
			Console.WriteLine("Interstitial " + adUnitId + " shown");
		}

		public void Destroy()
		{
			Console.WriteLine("Interstitial " + adUnitId + " destroyed");
		}
	}

	public class BannerView
	{
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId + " (" + position + ")";
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("Banner " + adUnitId + " loaded, " + request);
		}

		public void Show()
		{
			Console.WriteLine("Banner " + adUnitId + " shown");
		}
	}
}
