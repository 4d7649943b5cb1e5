/*
 * A Unity test screen that draws four IMGUI buttons in a three-column grid and uses them to
 * request, show and hide a banner ad and to request an interstitial ad. OnGUI resets a grid cursor
 * on every pass, and each MakeButton call draws at the cursor and then advances it, so buttons are
 * laid out in the order they are called. The banner buttons share one client field, so Show and
 * Hide act on whatever the last Banner Request created.
 */
using UnityEngine;



//テスト用プログラム
public class AdNetworkTest : MonoBehaviour {
    
    private int buttonX = 0 ;
    private int buttonY = 0 ;
	/// <summary>
	/// Holds the banner client from the most recent Banner Request; each new request replaces it.
	/// </summary>
	private BaseAdvertisementClient ad;
    private int adMaxHeight = 50; // バナー広告の縦幅

	// Use this for initialization
	void Start () {
		print ("AdNetworkTest.Start");
	}
	
	void OnGUI () {
		// OnGUI can run several times per frame, so the cursor must go back to the top-left each
		// pass or the buttons would drift across the screen.
		ResetButton ();

		if (MakeButton ("Banner Request")) {
			ad = AdvertisementClientFactory.FactoryMethod (AdvertisementClientFactory.AdvertisementId.Banner);
			ad.Request ();
		}

		if (MakeButton ("Banner Show")) {
			ad.Show ();
		}
		if (MakeButton ("Banner Hide")) {
			ad.Destroy ();
		}

		if (MakeButton ("IS Show")) {
			// This client is kept only in a local variable; loading and showing continue through
			// the event handler that Request wires up.
			BaseAdvertisementClient ad2 = AdvertisementClientFactory.FactoryMethod (AdvertisementClientFactory.AdvertisementId.Interstitial);
			ad2.Request ();
		}

	}

	//---------------------
	private void ResetButton() {
		buttonX = 0;
		buttonY = 0;
	}

	private int ButtonColumns() {
		return 3;
	}
	private int ButtonWidth() {
		// Example: with a screen width of 750, an offset of 105 and 3 columns, (750 - 210) / 3 - 5
		// = 175 pixels per button.
		return (Screen.width - ButtonOffsetX() * 2) / ButtonColumns() - ButtonGapWidth();
	}
	private int ButtonHeight() {
		return 60;
	}
	private int ButtonGapWidth() {
		return 5;
	}
	private int ButtonGapHeight() {
		return 5;
	}
	private int ButtonOffsetX() {
        if (Screen.width > 320)
        {
            return adMaxHeight * 2 + 5; // iPhone6+ ではバナー広告分ずらす
        }
        else
        {
            return adMaxHeight + 5; // iPhone5s では見た目がおかしくなるので1個分のみずらす
        }
	}
	private int ButtonOffsetY() {
		return 80;
	}

	private Rect ButtonRect(int _buttonX, int _buttonY) {
		return new Rect( 
			ButtonOffsetX() + _buttonX * (ButtonWidth() + ButtonGapWidth()),
			ButtonOffsetY() + _buttonY * (ButtonHeight() + ButtonGapHeight()),
			ButtonWidth(),
			ButtonHeight()
		)
	;
	}
	
	private bool MakeButton(string label) {
		// After the third column the cursor wraps to the next row, so the fourth button, IS Show,
		// lands at column 0, row 1.
		bool result = GUI.Button( ButtonRect(buttonX, buttonY), label );
		
		buttonX++;
		if ( buttonX == ButtonColumns() )
		{
			buttonX = 0;
			buttonY++;
		}
		
		return result;
	}

	//--------------------

	// Update is called once per frame
	void Update () {
	
	}
}
