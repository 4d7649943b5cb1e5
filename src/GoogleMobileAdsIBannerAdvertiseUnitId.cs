/*
 * Supplies the iOS and Android banner unit id strings to the platform lookup in the base class.
 */
using GoogleMobileAds.Api ;
using GoogleMobileAds;



public class GoogleMobileAdsIBannerAdvertiseUnitId : BaseAdvertiseUnitId {
	protected override string  iOSAdUnitId { get { return "YOUR_IOS_BANNER_AD_UNIT_ID"; } }
	protected override string  androidAdUnitId { get { return "YOUR_ANDROID_BANNER_AD_UNIT_ID"; } }
}
