// Stand-in for the AdLantis SDK: no ad is served; each call prints what it was asked, and an
// interstitial request is answered as the SDK answers, by a message to the named object.
using System;
using UnityEngine;

namespace AdLantis.AdSdk {

	public class AdViewNative {
		public enum Position {
			Top,
			Bottom,
		}

		public static readonly AdViewNative Instance = new AdViewNative ();

		public void SetPosition (Position position) {
			Console.WriteLine ("[ads] AdLantis banner at " + position);
		}
	}

	public static class AdlantisInterstitialNative {
		public static void initWithPublisherId (string publisherId, string objectName) {
			Console.WriteLine ("[ads] AdLantis interstitial " + publisherId + " requested");
			GameObject.Find (objectName).SendMessage ("interstitialAdRequestComplete", "");
		}
	}
}
