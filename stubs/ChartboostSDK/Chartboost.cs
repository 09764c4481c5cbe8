// Stand-in for the Chartboost SDK's classes that the scripts call (the SDK is not rebuilt here):
// it shows no ad; showing writes a line naming the location and raises didDisplayInterstitial.
using System;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation GameOver = new CBLocation ("Game Over");
		readonly string name;

		CBLocation (string name) {
			this.name = name;
		}

		public override string ToString () {
			return name;
		}
	}

	public static class Chartboost {
		public static event Action<CBLocation> didDisplayInterstitial;

		public static void showInterstitial (CBLocation location) {
			Console.WriteLine ("Chartboost interstitial shown at " + location);
			didDisplayInterstitial?.Invoke (location);
		}
	}
}
