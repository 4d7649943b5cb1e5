/*
 * Wraps a Google Mobile Ads BannerView. Request builds a new bottom-of-screen view with the
 * platform's banner unit id and starts loading it. Show, Hide and Destroy do nothing until a view
 * exists.
 */
using GoogleMobileAds.Api ;
using GoogleMobileAds;


public class GoogleMobileAdsBannerClient : BaseAdvertisementClient {
	protected BannerView  bannerView { get ; set ; }
	public override void Request()
	{
		BaseAdvertiseUnitId adUnitId = new GoogleMobileAdsIBannerAdvertiseUnitId();
		string adUnitIdString = adUnitId.GetAdUnitId () ;

		AdRequest.Builder builder = new AdRequest.Builder() ;
		AdRequest request = builder.Build();

		// Each Request only overwrites the reference; the earlier view is not touched here.
		bannerView = new BannerView( adUnitIdString, AdSize.Banner, AdPosition.Bottom ) ;
		bannerView.LoadAd( request ) ;

	}
    public override void Show()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }
    /// <summary>
    /// The view is hidden before it is destroyed, and the property still holds it afterwards.
    /// </summary>
    public override void Destroy()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
            bannerView.Destroy();
        }
    }
    public override void Hide()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

}
