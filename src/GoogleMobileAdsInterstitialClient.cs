/*
 * Requests and shows an interstitial ad. Request resolves the interstitial unit id and creates a
 * new InterstitialAd. It subscribes a new event handler to the ad's loaded, failed and closed
 * events, then starts loading. Show displays the ad only once it has loaded, and needs Request to
 * have run first.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api ;

using System;

public class GoogleMobileAdsInterstitialClient : BaseAdvertisementClient {
	protected InterstitialAd  interstitialAd { get ; set ; }
	public override void Request()
	{
		BaseAdvertiseUnitId adUnitId = new GoogleMobileAdsInterstitialAdvertiseUnitId();
		string adUnitIdString = adUnitId.GetAdUnitId () ;

		BaseAdvertisementEventHandler handler = new GoogleMobileAdsInterstitialEventHandler();
		// The handler's OnLoaded acts only when this back reference is set.
		handler.adClient = this ;

		AdRequest.Builder builder = new AdRequest.Builder() ;
		AdRequest request = builder.Build();


		interstitialAd = new InterstitialAd(adUnitIdString);
		interstitialAd.AdLoaded += new EventHandler< EventArgs> (handler.OnLoaded) ;
		// OnLoadedFaild takes EventArgs, and delegate parameter contravariance lets it bind to the
		// AdFailedToLoadEventArgs event.
		interstitialAd.AdFailedToLoad += new EventHandler< AdFailedToLoadEventArgs> (handler.OnLoadedFaild) ;
		interstitialAd.AdClosed += new EventHandler< EventArgs> (handler.OnClosed) ;
		interstitialAd.LoadAd( request );
    }
    public override void Show()
    {
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
    }
}
