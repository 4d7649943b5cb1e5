/*
 * Reacts to interstitial ad events through the BattleSceneController on the SceneController
 * object. A finished load sets mAdInstLoaded, a close calls ToTop, and a failed load is only
 * logged. The controller is looked up again on each event.
 */
using UnityEngine ;

using GoogleMobileAds.Api ;
using GoogleMobileAds;

using System ;

public class GoogleMobileAdsInterstitialEventHandler : BaseAdvertisementEventHandler {
	private BattleSceneController mSceneController;
	public override void  OnLoaded( object sender, EventArgs args ) {
		Debug.Log ("GoogleMobileAdsInterstitialEventHandler::OnLoaded");
		// Load後は直ちにShow出来る
		if (this.adClient != null  ) {
            mSceneController = 
				GameObject.Find( "SceneController" )
				.GetComponent<BattleSceneController>();
			mSceneController.mAdInstLoaded = true;
        }

	}
    public override void OnLoadedFaild(object sender, EventArgs args)
    {
		Debug.Log ("GoogleMobileAdsInterstitialEventHandler::OnLoadedFaild");
	}
    public override void OnClosed(object sender, EventArgs args)
    {
        // Looked up again here because OnLoaded may not have run and cached the controller.
        mSceneController = 
			GameObject.Find( "SceneController" )
            .GetComponent<BattleSceneController>();
		mSceneController.ToTop();

		Debug.Log ("GoogleMobileAdsInterstitialEventHandler::OnClose");
	}
}
