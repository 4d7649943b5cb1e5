/*
 * Runs the title scene, switching between a top panel and a stage-select view and opening
 * difficulty and settings pop-ups over it. The first Update reads the starting view from the
 * shared GlobalObject and shows it without animation. After that, button handlers switch views
 * with animation, play sound effects, and show or hide the banner ad, which is visible only in the
 * stage-select view. Choosing a difficulty hands the stage and difficulty to the loading panel and
 * destroys the ad. Settings sliders write their values to StageData, and on Android the back key
 * opens an exit confirmation.
 */
using UnityEngine;

public class TopSceneController : MonoBehaviour {

	public enum TopSceneMode
	{
		Initialize = 0,			// 初期化
		Top,					// TopPanel表示中
		StageSelect,			// StageSelectPanel表示中
	}
	
	private GameObject mTopPanel;
	private GameObject mBasePanel;
	private GameObject mPopUpPanel;
	private GameObject mLoadingPanel;
	private GameObject mPausePanel;
	private GameObject mExitConf;

	private StageData mStageData;
	
	/// <summary>
	/// Starts at Initialize, the enum's zero value, so the first Update runs Initialize.
	/// </summary>
	private TopSceneMode mMode;
	private int mStageId = 1;
	private int mStageDifficulty = 1;

	private BaseAdvertisementClient mAd;
	
	// Use this for initialization
	void Start () {
		mTopPanel = GameObject.Find ("TopPanel");
		mBasePanel = GameObject.Find ("BasePanel");
		mPopUpPanel = GameObject.Find ("PopUpPanel");
		mLoadingPanel = GameObject.Find ("LoadingPanel");
		mPausePanel = GameObject.Find ("PausePanel");
		mExitConf = GameObject.Find ("Pause");

		// Kept far off-screen until a battle starts; it is shown by moving it back to the origin.
		mLoadingPanel.transform.localPosition = new Vector3 (5000, 0, 0);

		mStageData = GameObject.Find ("StageData").GetComponent<StageData> ();

		mAd = AdvertisementClientFactory.FactoryMethod (AdvertisementClientFactory.AdvertisementId.Banner);
		mAd.Request ();

		FlurryManager.logEvent("Top");
	}

	// Update is called once per frame
	void Update () {
		// The sound player is ticked from here every frame.
		Singleton<SoundPlayer>.instance.Update ();
		
		// Repeats until Initialize replaces mMode with the mode stored in GlobalObject.
		if( mMode == TopSceneMode.Initialize ){
			Initialize();
		}

		if (Application.platform == RuntimePlatform.Android) {
			// GetKey is true on every frame the key is held, so this repeats while the key is
			// pressed. OnClickExitCancel undoes both steps.
			if (Input.GetKey(KeyCode.Escape)) {
				mPausePanel.SetActive (true);
				mExitConf.transform.localPosition = Vector3.zero;
			}
		}
		
	}

	/// <summary>
	/// Creates GlobalObject if it is missing, so a default mode can still be read. Any mode other
	/// than Top or StageSelect falls back to the top view.
	/// </summary>
	void Initialize(){
		GameObject.Find ("StageSelector").GetComponent<StageSelector> ().SetStageData (mStageData);

		mPausePanel.SetActive (false);

		GameObject temp = GameObject.Find ("GlobalObject");
		if (temp == null) {
			temp = new GameObject();
			temp.name = "GlobalObject";
			temp.AddComponent<GlobalObject>();
		}
		GlobalObject globalObject = temp.GetComponent<GlobalObject>();
		mMode = globalObject.TopSceneParam.mMode;

		switch( mMode ){
		case TopSceneMode.Top:
			ModeToTopFirst ();
			break;
		case TopSceneMode.StageSelect:
			ModeToStageSelectFirst ();
			break;
		default:
			ModeToTopFirst ();
			break;
		}

	}

	void ModeToTopFirst(){
		mTopPanel.GetComponent<TopPanel> ().OnActiveNoAnimation ();
		mPopUpPanel.SetActive (false);

		mAd.Hide ();
	}

	void ModeToTop(){
		mTopPanel.GetComponent<TopPanel> ().OnActive ();
		mPopUpPanel.SetActive (false);

		mAd.Hide ();

		Singleton<SoundPlayer>.instance.pauseBGM ();

	}

	/// <summary>
	/// Besides skipping the panel animation, this also ends the loading panel's display, which
	/// ModeToStageSelect does not do.
	/// </summary>
	void ModeToStageSelectFirst(){
		mTopPanel.GetComponent<TopPanel> ().OnPassiveNoAnimation ();
		mPopUpPanel.SetActive (false);
		mLoadingPanel.GetComponent<LoadingPanel> ().OnLoadingEndStart ();

		mAd.Show ();

		Singleton<SoundPlayer>.instance.playBGM (SoundPlayer.SeName.TitleBgm, 0);

	}

	void ModeToStageSelect(){
		mTopPanel.GetComponent<TopPanel> ().OnPassive ();
		mPopUpPanel.SetActive (false);

		mAd.Show ();

		Singleton<SoundPlayer>.instance.playBGM (SoundPlayer.SeName.TitleBgm, 0);

	}

	public void OnClickTopStartButton(){
		Singleton<SoundPlayer>.instance.playSE (SoundPlayer.SeName.TitleSelect);
		ModeToStageSelect ();
	}

	/// <summary>
	/// Remembers the stage for OnClickStageBattleStart and hides the ad while the difficulty pop-up
	/// is open.
	/// </summary>
	public void OnClickStageSelect(int id){
		Singleton<SoundPlayer>.instance.playSE (SoundPlayer.SeName.Select);
		mStageId = id;
		mPopUpPanel.SetActive (true);
		GameObject.Find ("SelectDifficulty").GetComponent<SelectDifficulty> ().SetStageData (mStageId,mStageData);
		GameObject.Find ("SelectDifficulty").GetComponent<Animation> ().Play ("OnActive");

		mAd.Hide ();
	}

	public void OnClickSettings(){
		Singleton<SoundPlayer>.instance.playSE (SoundPlayer.SeName.Select);
		mPopUpPanel.SetActive (true);
		GameObject.Find ("SettingsPanel").GetComponent<SettingsPanel> ().SetStageData (mStageData);
		GameObject.Find ("SettingsPanel").GetComponent<Animation> ().Play ("OnActive");

		mAd.Hide ();
	}

	public void OnClickBackStageSelectFromSettings(){
		Singleton<SoundPlayer>.instance.playSE (SoundPlayer.SeName.Cancel);
		GameObject.Find ("SettingsPanel").GetComponent<Animation> ().Play ("OnPassive");

		mAd.Show ();

	}

	public void OnClickBackStageSelectFromDifficulty(){
		Singleton<SoundPlayer>.instance.playSE (SoundPlayer.SeName.Cancel);
		GameObject.Find ("SelectDifficulty").GetComponent<Animation> ().Play ("OnPassive");

		mAd.Show ();
	}

	/// <summary>
	/// Moves the loading panel on-screen, starts its animation and passes it the remembered stage
	/// and the chosen difficulty. The ad is destroyed here, not just hidden.
	/// </summary>
	public void OnClickStageBattleStart(int difficulty){
		Singleton<SoundPlayer>.instance.playSE (SoundPlayer.SeName.Select);
		mLoadingPanel.transform.localPosition = Vector3.zero;
		mLoadingPanel.GetComponent<Animator> ().SetTrigger ("OnLoading");
		mLoadingPanel.GetComponent<LoadingPanel> ().SetTopParametar (mStageId, difficulty);


		mAd.Destroy ();
	}

	public void OnBGMValueChange(){
		// The sound player's BGM volume changes only when StageData reports that the update was
		// accepted.
		if (mStageData.UpdateBGMVolume (GameObject.Find ("SliderBGM").GetComponent<UnityEngine.UI.Slider> ().value)) {
			Singleton<SoundPlayer>.instance.UpdateBGMVolume (GameObject.Find ("SliderBGM").GetComponent<UnityEngine.UI.Slider> ().value);
		}
	}

	public void OnSEValueChange(){
		// The SE volume is only stored; it is not passed to the sound player here.
		mStageData.UpdateSEVolume (GameObject.Find ("SliderSE").GetComponent<UnityEngine.UI.Slider> ().value);
	}

	public void OnTimingValueChange(){
		// The slider value is truncated to an int, so 2.7 becomes 2.
		mStageData.UpdateTiming ((int)GameObject.Find ("SliderTiming").GetComponent<UnityEngine.UI.Slider> ().value);
	}

	public void OnClickBackTop(){
		Singleton<SoundPlayer>.instance.playSE (SoundPlayer.SeName.Cancel);
		ModeToTop ();
	}

	public void OnClickExit(){
		Application.Quit ();
	}
	public void OnClickExitCancel(){
		// Moves the exit confirmation back off-screen and hides the pause panel, undoing the
		// back-key handler.
		mExitConf.transform.localPosition = new Vector3 (5000, 0, 0);
		mPausePanel.SetActive (false);
	}
}
