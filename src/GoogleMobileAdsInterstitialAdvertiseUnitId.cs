/*
 * Supplies the iOS and Android interstitial unit id strings to the platform lookup in the base
 * class.
 */
using GoogleMobileAds.Api ;
using GoogleMobileAds;



public class GoogleMobileAdsInterstitialAdvertiseUnitId : BaseAdvertiseUnitId {
	protected override string  iOSAdUnitId { get { return "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID"; } }
	protected override string  androidAdUnitId { get { return "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID"; } }
}
