/// <summary>
/// Makes the ad client for each kind of ad the scenes show.
/// </summary>
public class AdvertisementClientFactory {

	public enum AdvertisementId {
		Banner,
		Interstitial,
	}

	public static BaseAdvertisementClient FactoryMethod (AdvertisementId id) {
		switch (id) {
		case AdvertisementId.Interstitial:
			return new GoogleMobileAdsInterstitialClient ();
		default:
			return new GoogleMobileAdsBannerClient ();
		}
	}
}
