// Stand-in for the Google Mobile Ads SDK's classes that the scripts call (the SDK is not rebuilt
// here): it shows no ad, and each call writes a line naming the ad unit and what was done.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		readonly List<string> testDevices = new ();

		public class Builder {
			readonly AdRequest request = new ();

			public Builder AddTestDevice (string deviceId) {
				request.testDevices.Add (deviceId);
				return this;
			}

			public AdRequest Build () => request;
		}

		public override string ToString () => "test device " + string.Join (", ", testDevices);
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	public class InterstitialAd {
		readonly string adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = "Interstitial " + adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Console.WriteLine (adUnitId + " loaded, " + request);
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Show () => Console.WriteLine (adUnitId + " shown");
		public void Destroy () => Console.WriteLine (adUnitId + " destroyed");
	}

	public class BannerView {
		readonly string adUnitId;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = "Banner " + adUnitId + " (" + position + ")";
		}

		public void LoadAd (AdRequest request) => Console.WriteLine (adUnitId + " loaded, " + request);
		public void Show () => Console.WriteLine (adUnitId + " shown");
		public void Destroy () => Console.WriteLine (adUnitId + " destroyed");
	}
}
