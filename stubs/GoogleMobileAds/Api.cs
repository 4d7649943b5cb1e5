// Stand-in for the Google Mobile Ads SDK: no ad is served; each call prints what it was asked.
// An interstitial loads at once, and when shown the user closes it at once.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdSize {
		private string mName;

		private AdSize (string name) {
			mName = name;
		}

		public static readonly AdSize Banner = new AdSize ("Banner");

		public override string ToString () {
			return mName;
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class BannerView {
		private string mAdUnitId;

		/// <summary>
		/// position is the project's GoogleMobileAds.Api.AdPosition.
		/// </summary>
		public BannerView (string adUnitId, AdSize adSize, Enum position) {
			mAdUnitId = adUnitId;
			Console.WriteLine ("[ads] banner " + adUnitId + " " + adSize + " at " + position);
		}

		public void LoadAd (AdRequest request) {
			Console.WriteLine ("[ads] banner " + mAdUnitId + " requested");
		}

		public void Show () {
			Console.WriteLine ("[ads] banner " + mAdUnitId + " shown");
		}

		public void Hide () {
			Console.WriteLine ("[ads] banner " + mAdUnitId + " hidden");
		}

		public void Destroy () {
			Console.WriteLine ("[ads] banner " + mAdUnitId + " destroyed");
		}
	}

	public class InterstitialAd {
		private string mAdUnitId;
		private bool mLoaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd (string adUnitId) {
			mAdUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Console.WriteLine ("[ads] interstitial " + mAdUnitId + " requested");
			mLoaded = true;
			// AdLoaded is raised before LoadAd returns, so a handler added after the call never
			// hears of this load. The real SDK raises it later, once the request completes.
			if (AdLoaded != null) {
				AdLoaded (this, EventArgs.Empty);
			}
		}

		public bool IsLoaded () {
			return mLoaded;
		}

		public void Show () {
			Console.WriteLine ("[ads] interstitial " + mAdUnitId + " shown and closed");
			if (AdClosed != null) {
				AdClosed (this, EventArgs.Empty);
			}
		}

		public void Destroy () {
			mLoaded = false;
			Console.WriteLine ("[ads] interstitial " + mAdUnitId + " destroyed");
		}
	}
}
