using GoogleMobileAds.Api ;
using GoogleMobileAds;


public class GoogleMobileAdsBannerClient : BaseAdvertisementClient {
	protected BannerView  adListener { get ; set ; }
	public override void Request()
	{
		BaseAdvertiseUnitId adUnitId = new GoogleMobileAdsIBannerAdvertiseUnitId();
		string adUnitIdString = adUnitId.GetAdUnitId () ;

		AdRequest.Builder builder = new AdRequest.Builder() ;
		AdRequest request = builder.Build();

		// Each Request creates a new standard-size banner at the bottom of the screen and starts
		// loading it.
		adListener = new BannerView( adUnitIdString, AdSize.Banner, AdPosition.Bottom ) ;
		adListener.LoadAd( request ) ;

	}
    /// <summary>
    /// Show, Hide and Destroy do nothing until Request has created the banner.
    /// </summary>
    public override void Show()
    {
        if (adListener != null)
        {
            adListener.Show();
        }
    }
    public override void Destroy()
    {
        if (adListener != null)
        {
            // The banner is hidden first, then destroyed.
            adListener.Hide();
            adListener.Destroy();
        }
    }
    public override void Hide()
    {
        if (adListener != null)
        {
            adListener.Hide();
        }
    }

}
