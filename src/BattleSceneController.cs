/*
 * Runs one battle stage as a timed state machine. Start gathers scene objects, the stage id and
 * difficulty, and requests an interstitial ad. Update adds frame time to mProcessTime and calls
 * the handler for the current Mode; each handler calls ChangeMode once its mode's time has passed.
 * ChangeMode runs the entry action for the new mode, stores it and resets the timer, so every
 * duration counts from mode entry. Entering Ready1 builds the music, input, beat GUI and scoring
 * controllers, which then get player actions through DoAction. Pause, resume and return to the top
 * screen also manage banner and interstitial ads.
 */
using UnityEngine;
using System;

public class BattleSceneController : MonoBehaviour
{
	/// <summary>
	/// Mode durations in seconds, each compared with mProcessTime; from Loading to ReadyGo takes
	/// 0.5+0.1+7+0.2+1.6 = 9.4 s.
	/// </summary>
	public const float LoadingTime = 0.5f;
	public const float Ready1Time = 0.1f;
	public const float Ready2Time = 7f;
	public const float Ready3Time = 0.2f;
	public const float Ready4Time = 1.6f;
	public const float Result1Time = 0.5f;
	public const float Result2Time = 1.5f;
	public const float Result3Time = 0.5f;
	public const float Result4Time = 0.5f;

	private GameObject mControllers;

	private Mode mMode;
	/// <summary>
	/// Seconds since the last ChangeMode or ToPlay, increased every frame by Update.
	/// </summary>
	private float mProcessTime;

	private BattleMusicController mMusicController;
	private BattleGuiBeatController mGuiBeatController;
	private BattleScoringController mScoringController;
	private DebugController mDebugController;
	/// <summary>
	/// Stays null until Ready3 looks it up, so ChangeMode only forwards modes to it from Ready4
	/// onward.
	/// </summary>
	private BattleSceneMotionController mMotionController;

	private GameObject mResultPanel;
	private GameObject mLoadingPanel;
	private GameObject mPausePanel;
	private GameObject mReadyPanel;
	
	private StageData mStageData;

	private bool mDebug = false;

	/// <summary>
	/// Banner ad, created on the first pause and reused on later pauses.
	/// </summary>
	private BaseAdvertisementClient mAd;
	/// <summary>
	/// Interstitial ad, requested in Start and either shown or destroyed when leaving for the top
	/// screen.
	/// </summary>
	private BaseAdvertisementClient mAdInst;
	/// <summary>
	/// Must be true before OnClickToTopWithAd will show the interstitial; this class never sets it.
	/// </summary>
	public bool					mAdInstLoaded = false;

	private BattleCameraController mCameraController;
	private GameObject mPauseButton;

	/// <summary>
	/// Default values, overwritten in Start from the GlobalObject battle parameters.
	/// </summary>
	private int mStageId = 1;
	private int mStageDifficulty = 1;

	public Mode mode {
		get {
			return mMode;
		}
	}

	public float processTime {
		get {
			return mProcessTime;
		}
	}

	void Start(){
		mCameraController = GameObject.Find("CameraController").GetComponent<BattleCameraController>();
		mCameraController.playerNode = GameObject.Find("PlayerNode");

		mPauseButton = GameObject.Find("PauseButton");

		mLoadingPanel = GameObject.Find("LoadingPanel");
		mPausePanel = GameObject.Find("PausePanel");
		mResultPanel = GameObject.Find("ResultPanel");
		mReadyPanel = GameObject.Find("ReadyPanel");
		mControllers = GameObject.Find("Controllers");

		mStageData = GameObject.Find("StageData").GetComponent<StageData>();

		// A GlobalObject is created when none is in the scene, so the GetComponent call below
		// always finds a component.
		GameObject globalObject = GameObject.Find("GlobalObject");
		if ( globalObject == null ){
			globalObject = new GameObject();
			globalObject.name = "GlobalObject";
			globalObject.AddComponent<GlobalObject>();
		}
		GlobalObject goBase = globalObject.GetComponent<GlobalObject>();

		mStageId = goBase.BattleSceneParam.mStage;
		mStageDifficulty = goBase.BattleSceneParam.mDifficulty;

		FlurryManager.logEvent("Stage" + mStageId + "_" + mStageDifficulty);

		mAdInst = AdvertisementClientFactory.FactoryMethod(AdvertisementClientFactory.AdvertisementId.Interstitial);
		mAdInst.Request();
	}

	/// <summary>
	/// Called on entering Ready1. It builds the controllers under the Controllers object, then
	/// spawns the book prefab for stages 1 to 4.
	/// </summary>
	public void Initialize(){
		createMusicController();
		createInputController();
		createGuiBeatController();
		createScoringController();

		CreateDebugGui();

		GameObject stageBook = null;
		switch( mStageId )
		{
			case 1:
				stageBook = Resources.Load("Prefabs/Stage/Stage1Book") as GameObject;
				break;
			case 2:
				stageBook = Resources.Load("Prefabs/Stage/Stage2Book") as GameObject;
				break;
			case 3:
				stageBook = Resources.Load("Prefabs/Stage/Stage3Book") as GameObject;
				break;
			case 4:
				stageBook = Resources.Load("Prefabs/Stage/Stage4Book") as GameObject;
				break;
		}

		GameObject stageBookGameObject = Instantiate(stageBook) as GameObject;

		// The pause button stays disabled until ChangeModeToPlay turns it on.
		mPauseButton.GetComponent<UnityEngine.UI.Button>().interactable = false;

		GameObject.Find("StageInfo").GetComponent<BattleStageInfo>().SetStageInfo(mStageId);
	}

	void Update () {
		// The time is added before the mode check, and each check uses a strict greater-than. For
		// example, Loading ends on the first frame where the total passes 0.5 s.
		mProcessTime += Time.deltaTime; 
		switch(mMode){
		case Mode.Loading:
			UpdateLoading();
			break;
		case Mode.Ready1:
			UpdateReady1();
			break;
		case Mode.Ready2:
			UpdateReady2();
			break;
		case Mode.Ready3:
			UpdateReady3();
			break;
		case Mode.Ready4:
			UpdateReady4();
			break;
		case Mode.Play:
			UpdatePlay();
			break;
		case Mode.Pause:
			UpdatePause();
			break;
		case Mode.Result1:
			UpdateResult1();
			break;
		case Mode.Result2:
			UpdateResult2();
			break;
		case Mode.Result3:
			UpdateResult3();
			break;
		case Mode.Result4:
			UpdateResult4();
			break;
		case Mode.Finish:
			UpdateFinish();
			break;
		}
	}

	private void UpdateLoading(){
		if ( mProcessTime > LoadingTime ){
			ChangeMode(Mode.Ready1);
		}
	}

	private void UpdateReady1(){
		if ( mProcessTime > Ready1Time ){
			ChangeMode(Mode.Ready2);
		}
	}

	private void UpdateReady2(){
		if ( mProcessTime > Ready2Time ){
			ChangeMode(Mode.Ready3);
		}
	}

	private void UpdateReady3(){
		if ( mProcessTime > Ready3Time ){
			ChangeMode(Mode.Ready4);
		}
	}

	private void UpdateReady4(){
		if ( mProcessTime > Ready4Time ){
			ChangeMode(Mode.ReadyGo);
		}
	}

	private void UpdateReadyGo () {
	
	}
	
	/// <summary>
	/// Play ends when the music controller reports that the music has finished.
	/// </summary>
	private void UpdatePlay(){
		// 曲終了確認
		if ( mMusicController.IsFinished() ) {
			ChangeMode(Mode.Result1);
		}

		// Android の戻るボタン対応
		if (Application.platform == RuntimePlatform.Android)
		{
			// Only reacts in Play. After the first press the mode becomes Pause, so holding the
			// key does not pause again on later frames.
			if (Input.GetKey(KeyCode.Escape))
			{
				OnClickMusicPause();
			}
		}
	}

	private void UpdatePause(){

	}

	private void UpdateResult1(){
		if ( mProcessTime > Result1Time ){
			ChangeMode(Mode.Result2);
		}
	}

	private void UpdateResult2(){
		if ( mProcessTime > Result2Time ){
			ChangeMode(Mode.Result3);
		}
	}

	private void UpdateResult3(){
		if ( mProcessTime > Result3Time ){
			ChangeMode(Mode.Result4);
		}
	}

	private void UpdateResult4(){
		if ( mProcessTime > Result4Time ){
			ChangeMode(Mode.Finish);
		}
	}

	private void UpdateFinish(){
	}

	/// <summary>
	/// The entry action runs before mMode is stored and the timer is reset. This lets entry code
	/// read the previous mode.
	/// </summary>
	public void ChangeMode(Mode mode){
		if (mMotionController) {
			mMotionController.mode = mode;
		}
		switch(mode){
		case Mode.Ready1:
			ChangeModeToReady1();
			break;
		case Mode.Ready2:
			ChangeModeToReady2();
			break;
		case Mode.Ready3:
			ChangeModeToReady3();
			break;
		case Mode.Ready4:
			ChangeModeToReady4();
			break;
		case Mode.ReadyGo:
			ChangeModeToReadyGo();
			break;
		case Mode.Play:
			ChangeModeToPlay();
			break;
		case Mode.Pause:
			ChangeModeToPause();
			break;
		case Mode.Result1:
			ChangeModeToResult1();
			break;
		case Mode.Result2:
			ChangeModeToResult2();
			break;
		case Mode.Result3:
			ChangeModeToResult3();
			break;
		case Mode.Result4:
			ChangeModeToResult4();
			break;
		case Mode.Finish:
			ChangeModeToFinish();
			break;
		}
		mMode = mode;
		mProcessTime = 0;
	}

	/// <summary>
	/// Entering Ready1 builds the stage through Initialize.
	/// </summary>
	private void ChangeModeToReady1(){
		Initialize ();
	}

	private void ChangeModeToReady2(){
		GameObject titleImage = GameObject.Find("TitleImage");
		titleImage.GetComponent<TitleImage>().StartAnimation(mStageId);
		// Hides the result, pause and ready panels, then starts the loading panel's end sequence.
		mResultPanel.SetActive(false);
		mPausePanel.SetActive(false);
		mReadyPanel.SetActive(false);

		mLoadingPanel.GetComponent<LoadingPanel>().OnLoadingEndStart();
	}

	private void ChangeModeToReady3(){
		// 出現モーション開始
		mMotionController = GameObject.Find("MotionController").GetComponent<BattleSceneMotionController>();
		// The player is placed at x = 4 and the NPC at x = -4, both at the same height and depth.
		// The positions are given to the motion controller and also set directly on the tagged
		// objects.
		mMotionController.SetPlayerPosition(new Vector3(4.0f,0.25f,2f));
		mMotionController.SetNpcPosition(new Vector3(-4.0f,0.25f,2f));
		GameObject.FindWithTag("NPC").transform.position = new Vector3(-4.0f,0.25f,2f);
		GameObject.FindWithTag("Player").transform.position = new Vector3(4.0f,0.25f,2f);
		mMotionController.PlayerStartMotion();
		mMotionController.NPCStartMotion();

		// 出現モーション効果音開始
		Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.Appear);
	}

	void OnApplicationPause (bool pauseStatus) 
	{
		// pauseStatus is false when the app comes back, so returning to a running battle opens the
		// pause screen.
		if (mMode == Mode.Play && !pauseStatus)
		{
			OnClickMusicPause();
		}
	}

	private void ChangeModeToReady4(){
	}

	private void ChangeModeToReadyGo(){
		mReadyPanel.SetActive(true);
		mReadyPanel.GetComponent<ReadyPanel>().OnReadyCount();
	}

	public void ToPlay(){
		// Resuming from pause sets the mode directly, so the music goes on instead of restarting
		// in ChangeModeToPlay; the motion controller leaves Pause here too.
		mMotionController.mode = Mode.Play;
		mMode = Mode.Play;
		mProcessTime = 0f;
		mMusicController.Play();
	}

	/// <summary>
	/// Entering Play starts the music from the beginning and puts both characters into their
	/// default motions.
	/// </summary>
	private void ChangeModeToPlay(){
		mPauseButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
		mMusicController.PlayMusicFromStart();
		mMotionController.PlayerDefaultMotion();
		mMotionController.NPCDefaultMotion();
	}
	
	private void ChangeModeToResult1(){
		bool clear = false;
		// A clear needs a score strictly above the border for the difficulty. With a border of
		// 1000, a score of 1000 fails. Any difficulty other than 1 to 3 leaves clear false.
		switch( mStageDifficulty )
		{
			case 1:
			clear = mScoringController.score > mStageData.GetStage( mStageId ).easyBorderScore;
				break;
			case 2:
			clear = mScoringController.score > mStageData.GetStage( mStageId ).normalBorderScore;
				break;
			case 3:
			clear = mScoringController.score > mStageData.GetStage( mStageId ).hardBorderScore;
				break;
		}

		if( clear )
		{
			mMotionController.PlayerClearMotion();
			mMotionController.NPCClearMotion();
			FlurryManager.logEvent("Stage" + mStageId + "_" + mStageDifficulty + "_Clear");
		}
		else
		{
			mMotionController.PlayerFaildMotion();
			mMotionController.NPCFaildMotion();
			FlurryManager.logEvent("Stage" + mStageId + "_" + mStageDifficulty + "_Failed");
		}
	}
	
	private void ChangeModeToResult2(){
	}

	private void ChangeModeToResult3(){
	}

	/// <summary>
	/// The result panel appears only after Result1 to Result3 have passed, 2.5 s after the music
	/// ends.
	/// </summary>
	private void ChangeModeToResult4(){
		mResultPanel.SetActive(true);
		mResultPanel.GetComponent<BattleResultPanel>().StartResult(mStageId, mStageDifficulty);
	}

	private void ChangeModeToFinish(){
	}

	// 楽曲コントローラの生成
	public void createMusicController(){
		// The AudioSource is added before BattleMusicController, on the same object.
		GameObject musicControllerObject = new GameObject();
		musicControllerObject.name = "MusicController";
		musicControllerObject.transform.SetParent(mControllers.transform);
		musicControllerObject.AddComponent<AudioSource>();
		mMusicController = musicControllerObject.AddComponent<BattleMusicController>();

		// The beat list is read from a CSV file for this stage id and difficulty, then handed to
		// the music controller.
		mMusicController.Initialize ( mStageId, mStageDifficulty );
		// ビートリストの生成
		BeatInfo beatInfo = new BeatInfo();
		BeatInfoLoader loader = new BeatInfoLoader();
		loader.beatInfo = beatInfo;
		loader.ReadCSV( mStageId, mStageDifficulty );
		mMusicController.beatInfo = beatInfo;
	}

	// 入力コントローラの生成
	public void createInputController(){
		GameObject obj = new GameObject();
		obj.name = "InputController";
		obj.transform.SetParent(mControllers.transform);
		obj.AddComponent<BattleInputController>();
	}

	// GUIビートコントローラの生成
	public void createGuiBeatController(){
		GameObject obj = new GameObject();
		obj.name = "GuiBeatController";
		obj.transform.SetParent(mControllers.transform);
		mGuiBeatController = obj.AddComponent<BattleGuiBeatController>();
	}

	// スコアコントローラの生成
	public void createScoringController(){
		GameObject obj = new GameObject();
		obj.name = "ScoringController";
		obj.transform.SetParent(mControllers.transform);
		mScoringController = obj.AddComponent<BattleScoringController>();
	}

	// デバッグボードの生成
	private void CreateDebugGui(){

	}

	// プレイヤーアクション処理
	public void DoAction(PlayerAction action){
		// None actions are dropped, so scoring, beat display and player motion only react to real
		// inputs.
		if(action != PlayerAction.None ){
			mScoringController.DoAction ( action );
			mGuiBeatController.DoAction( action );
			mMotionController.PlayerMotion( action );
		}
	}

	public void AddingScore(ActionScoreResult result){
		mGuiBeatController.AddingScore(result);
	}

	/// <summary>
	/// Destroys both ads and moves the loading panel to the centre before starting its animation
	/// trigger.
	/// </summary>
	public void OnClickToTop(){
		if (mAd != null) {
			mAd.Destroy();
		}
		mAdInst.Destroy();

		Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.Select);
		
		mLoadingPanel.transform.localPosition = Vector3.zero;
		mLoadingPanel.GetComponent<Animator>().SetTrigger("OnLoadingToTop");
	}

	public void OnClickToTopWithAd(){
		if (mAd != null) {
			mAd.Destroy();
		}

		Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.Select);
		
		// The integer overload of Random.Range excludes the upper bound, so the value is 1 to 9. A
		// value of 2 or less gives the interstitial a 2 in 9 chance when it has loaded.
		int random = UnityEngine.Random.Range(1, 10);

		if (mAdInstLoaded && (random <= 2)){
			mLoadingPanel.transform.localPosition = Vector3.zero;
			mLoadingPanel.GetComponent<Animator>().SetTrigger("OnLoadingToTopWithAd");
			mAdInst.Show();
		}else {
			// When the interstitial is not shown it is destroyed here, so it is not left alive
			// after the scene.
			mAdInst.Destroy();
			
			mLoadingPanel.transform.localPosition = Vector3.zero;
			mLoadingPanel.GetComponent<Animator>().SetTrigger("OnLoadingToTop");
		}
	}

	/// <summary>
	/// Makes sure a GlobalObject exists, then loads the top scene in stage-select mode.
	/// </summary>
	public void ToTop(){
		GameObject globalObject = GameObject.Find("GlobalObject");
		if ( globalObject == null ){
			globalObject = new GameObject();
			globalObject.name = "GlobalObject";
			globalObject.AddComponent<GlobalObject>();
		}

		GlobalObject.LoadLevelWithTopSceneParam(new TopSceneParam{ mMode = TopSceneController.TopSceneMode.StageSelect } );
	}

	public void OnClickMusicPause(){
		// The mode becomes Pause even when ChangeModeToPause does nothing because the music is not
		// playing.
		ChangeMode(Mode.Pause);
		
		if( mAd == null ) // 2回以上押されても多重にリクエストが飛ばないように
		{
			mAd = AdvertisementClientFactory.FactoryMethod(AdvertisementClientFactory.AdvertisementId.Banner);
			mAd.Request();
		}
		// The banner is shown on every pause, including repeat pauses that reuse it.
		mAd.Show();
	}

	public void ChangeModeToPause(){
		// The music is paused and the pause panel opened only while music is playing and not
		// finished.
		if ( !mMusicController.IsFinished() && mMusicController.IsPlaying() ){
			mMusicController.Pause();
			mPausePanel.SetActive(true);
			mPausePanel.GetComponent<PausePanel>().OnPause();
		}
	}

	/// <summary>
	/// Only starts the pause panel's resume sequence and hides the banner; the music resumes in
	/// ToPlay. This assumes a pause has already created mAd.
	/// </summary>
	public void OnClickMusicStart(){
		mPausePanel.GetComponent<PausePanel>().OnStart();
		mAd.Hide();
	}
}
