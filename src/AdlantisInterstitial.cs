/*
 * Starts the native interstitial SDK in Start with the publisher ID and this GameObject's name;
 * the four public handlers only log their own event name with a "[unity]" prefix.
 */
using AdLantis.AdSdk;
using UnityEngine;

public class AdlantisInterstitial : MonoBehaviour {

    /// <summary>
    /// Read once in Start, so any change must be made before then.
    /// </summary>
    public string publisherId = "YOUR_PUBLISHER_ID";

	// Use this for initialization
	void Start () {

        // Initialize the interstitial
        AdlantisInterstitialNative.initWithPublisherId(publisherId, gameObject.name);

	}

    /// <summary>
    /// The msg argument is never read by any handler.
    /// </summary>
    public void interstitialAdRequestComplete(string msg)
    {
        Debug.Log("[unity]" + "interstitialAdRequestComplete");
    }

    public void interstitialAdRequestFailed(string msg)
    {
        Debug.Log("[unity]" + "interstitialAdRequestFailed");
    }

    public void interstitialAdWillBePresented(string msg)
    {
        Debug.Log("[unity]" + "interstitialAdWillBePresented");
    }

    public void interstitialAdWasDismissed(string msg)
    {
        Debug.Log("[unity]" + "interstitialAdWasDismissed");
    }

}
