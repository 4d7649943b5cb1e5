/*
 * Drives a settings panel with BGM and SE volume sliders and a timing offset slider. SetStageData
 * copies the stored values from StageData into the sliders and draws the timing as a sign sprite
 * plus one or two digit sprites. OnTimingValueChange redraws those digits from the slider. Start
 * caches the Timing children and PopUpPanel, so both methods need Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : MonoBehaviour {

    GameObject mPopUpPanel;
    /// <summary>
    /// Num0 shows the ones digit; Num1 is shown only for a leading 1 at plus or minus 10; Signed
    /// holds the sign sprite.
    /// </summary>
    GameObject mTimingNum0;
    GameObject mTimingNum1;
    GameObject mTimingSigned;
    /// <summary>
    /// Digit sprites picked by value, from Sprite0 for 0 up to Sprite9 for 9.
    /// </summary>
    public Sprite Sprite0;
    public Sprite Sprite1;
    public Sprite Sprite2;
    public Sprite Sprite3;
    public Sprite Sprite4;
    public Sprite Sprite5;
    public Sprite Sprite6;
    public Sprite Sprite7;
    public Sprite Sprite8;
    public Sprite Sprite9;
    public Sprite SignedM;
    public Sprite SignedP;
	// Use this for initialization
	void Start () {
        mPopUpPanel = GameObject.Find("PopUpPanel");
        mTimingNum0 = transform.FindChild("Timing").FindChild("Num0").gameObject;
        mTimingNum1 = transform.FindChild("Timing").FindChild("Num1").gameObject;
        mTimingSigned = transform.FindChild("Timing").FindChild("Signed").gameObject;
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void OnTimingValueChange()
    {
        // The slider is looked up by scene name, and the cast to int truncates toward zero; for
        // example, -3.7 becomes -3.
        SetTimingNum((int)GameObject.Find("SliderTiming").GetComponent<Slider>().value);
    }

    private void SetTimingNum(int num)
    {

        // Zero counts as positive and shows SignedP.
        if (num < 0) { mTimingSigned.GetComponent<Image>().sprite = SignedM; } else { mTimingSigned.GetComponent<Image>().sprite = SignedP; }

        // Only plus or minus 10 uses two digits; -10 shows SignedM, then 1, then 0. A magnitude
        // above 10 hides Num1 and leaves Num0 unchanged.
        if (num == 10 || num == -10) {
            mTimingNum1.SetActive(true);
            mTimingNum1.GetComponent<Image>().sprite = Sprite1;
            mTimingNum0.GetComponent<Image>().sprite = Sprite0;
        } else
        {
            mTimingNum1.SetActive(false);
            switch (Mathf.Abs(num))
            {
                case 0:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite0;
                    break;
                case 1:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite1;
                    break;
                case 2:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite2;
                    break;
                case 3:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite3;
                    break;
                case 4:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite4;
                    break;
                case 5:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite5;
                    break;
                case 6:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite6;
                    break;
                case 7:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite7;
                    break;
                case 8:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite8;
                    break;
                case 9:
                    mTimingNum0.GetComponent<Image>().sprite = Sprite9;
                    break;
                default:
                    break;
            }
        }
    }

    public void SetStageData(StageData data)
    {
        transform.FindChild("SliderBGM").GetComponent<Slider>().value = data.GetBGMVolume();
        transform.FindChild("SliderSE").GetComponent<Slider>().value = data.GetSEVolume();

        int timing = data.GetTiming();
        transform.FindChild("SliderTiming").GetComponent<Slider>().value = data.GetTiming();
        // The digits are redrawn straight from the stored timing rather than read back from the
        // slider.
        SetTimingNum(timing);
    }

    public void OnPassiveCallback()
    {
        // Hides the PopUpPanel found in Start.
        mPopUpPanel.SetActive(false);
    }

    public void OnActiveCallback()
    {

    }
}
