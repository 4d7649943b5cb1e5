using UnityEngine;
using AdLantis.AdSdk;

public class AdlantisManager : MonoBehaviour {
	private ScreenOrientation currentOrientation;

	public enum Position {
		TOP=0,
		BOTTOM=1,
		TOP_LEFT=2,
		TOP_RIGHT=3,
		BOTTOM_LEFT=4,
		BOTTOM_RIGHT=5
	}

    // getter for AdlantisManager singleton instance
    private static AdlantisManager mInstance;
    /// <summary>
    /// Null until the first manager's Awake has run.
    /// </summary>
    public static AdlantisManager instance
    {
        get
        {
            return mInstance;
        }
    }

	private static int adMaxHeight = 50;

	private AdViewNative.Position bannerAdPosition;

    public void Awake()
    {


        //  Make sure this object won't get disposed through scene changes
        if (mInstance == null)
        {
            // Only the first manager survives scene loads; later copies destroy themselves, so
            // instance keeps pointing at it.
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }


	// Use this for initialization
	void Start () {

		currentOrientation = Screen.orientation;

		// Bottom is the default position
		SetBannerPosition(AdViewNative.Position.Bottom);
	}

	
	// Sets the position of the banner ad onto the screen
	private void SetBannerPosition(AdViewNative.Position inBannerPosition) {
		// Kept in a field so UpdateBannerPosition can reapply the same position without an
		// argument.
		bannerAdPosition = inBannerPosition;
		UpdateBannerPosition ();
	}

	// Assigns the current position of the banner ad
	private void UpdateBannerPosition() {
		AdViewNative.Instance.SetPosition (bannerAdPosition);
	}

		
}
