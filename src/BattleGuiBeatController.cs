/*
 * Drives the on-screen beat guide for a rhythm battle. Start looks up the music, motion and
 * stage-data objects, then Initialize places the tap point, pools four rank popups and loads the
 * instruction icon prefab. While the music plays, Update rebuilds a fan of icon start points
 * whenever the music controller's current bar changes owner. On NPC bars it spawns an instruction
 * icon for each beat as the beat passes; those icons fly toward the tap point and are advanced
 * every frame. AddingScore pushes a scoring result to the rank, combo and score displays.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleGuiBeatController : MonoBehaviour {


	/// <summary>
	/// Owner of the bar last laid out; it stays set after that bar ends, until a bar with a
	/// different owner begins.
	/// </summary>
	private PlayerType mPlayer;
	private OnBeatBar mBeatBar;
	/// <summary>
	/// Position of the next action to consume inside the current bar; reset to 0 only by
	/// CreateNewBeatBar.
	/// </summary>
	private int mBeatActionIndex;
	private List<GameObject> mBeatTapActionList = new List<GameObject>();
	/// <summary>
	/// Queue of icon start points for the current bar, consumed from the front as icons spawn.
	/// </summary>
	private List<Vector3> mInstructStartPointList = new List<Vector3>();
	private float mScreenWidth;
	private float mScreenHeight;
	private float mBeatBarMaxLength;
	private Vector2 mTapPosition;
	private float mTapActiveRadius;
	private float mTapPositionMoveTime=0.5f;
	private float mAdjustTime = 0.1f;
	/// <summary>
	/// Running count of spawned icons across the whole song, used as an index into the player's
	/// action sequence; nothing in this class resets it.
	/// </summary>
	private int mTapPositionIndex;
	/// <summary>
	/// Starts at 0 but is advanced before use, so the first score uses slot 1 and the pool is
	/// visited 1, 2, 3, 0.
	/// </summary>
	private int mRankGameObjectListIndex = 0;
	private List<GameObject> mRankGameObjectList = new List<GameObject>();
	private GameObject mGuiBeatPanel;
	private GameObject mGuiBarPanel;
	private GameObject mGuiEffectPanel;
	private GameObject mTapObject;
	private GameObject mSeekBeatBar;
	private GameObject mIconInstruct;
	private GameObject mComboMark;
	private GameObject mScoreText;
	private BattleMusicController mMusicController;
	private BattleSceneMotionController mMotionController;
	private StageData mStageData;

	private void Awake()
	{
		Application.targetFrameRate = 60;
	}

	private void Start () 
	{
		mMusicController = GameObject.Find("MusicController").GetComponent<BattleMusicController>();
		mMotionController = GameObject.Find("MotionController").GetComponent<BattleSceneMotionController>();
		mStageData = GameObject.Find ("StageData").GetComponent<StageData>();
		Initialize();
	}

	public void Initialize()
	{
		mScreenWidth = GameObject.Find("MainCanvas").transform.GetComponent<RectTransform>().sizeDelta.x;
		mScreenHeight = GameObject.Find("MainCanvas").transform.GetComponent<RectTransform>().sizeDelta.y;
		mGuiBarPanel = GameObject.Find("MainGuiBarPanel");
		mGuiBeatPanel = GameObject.Find("MainGuiPanel");
		mGuiEffectPanel = GameObject.Find("MainGuiEffectPanel");
		// Centred horizontally, one fifth up the canvas; for a 1080x1920 canvas this is (540,
		// 384).
		mTapPosition = new Vector2(mScreenWidth/2.0f,mScreenHeight*1.0f/5.0f);
		mBeatBarMaxLength = mMusicController.beatInfo.mBeatBarMaxLength;
		// Icons take a third of the longest bar to reach the tap point, e.g. 1 s when the longest
		// bar is 3 s.
		mTapPositionMoveTime = mBeatBarMaxLength/3.0f;
		// Radius of the start-point arc; 1120 units on a 1920-high canvas.
		mTapActiveRadius = mScreenHeight*7.0f/12.0f;

		GameObject tapObject = (GameObject)Resources.Load("Prefabs/GuiBeat/GuiBeatTapPoint");
		mTapObject = Instantiate(tapObject) as GameObject;
		mTapObject.transform.SetParent(mGuiBarPanel.transform);
		mTapObject.transform.localPosition = mTapPosition;
		mTapObject.transform.localScale = Vector3.one;

		// Kept as a prefab, not an instance, because SeekNpcBeat clones it once per beat.
		mIconInstruct = (GameObject)Resources.Load("Prefabs/GuiBeat/GuiBeatSeekInstruct");
		GameObject rankObject = (GameObject)Resources.Load("Prefabs/GuiBeat/GuiBeatSeekRank");

		// Four popups are created up front so overlapping rank displays can run without new
		// instantiation.
		for (int i = 0; i < 4; i++){
			GameObject rankObj = Instantiate(rankObject) as GameObject;
			rankObj.transform.SetParent(mGuiEffectPanel.transform);
			rankObj.transform.localPosition = new Vector3(mTapPosition.x,mTapPosition.y,0);
			rankObj.transform.localScale = Vector3.one;
			mRankGameObjectList.Add(rankObj);
		}

		mComboMark = GameObject.Find("GuiComboMark");
		mScoreText = GameObject.Find("GuiScoreText");
		mSeekBeatBar = mGuiBarPanel.transform.FindChild("SeekBeatBar").gameObject;

	}

	public void DoAction(PlayerAction action)
	{
	}


	public void AddingScore(ActionScoreResult result)
	{
		// Wraps to 0 after the last slot, so a fifth call reuses the popup shown by the first.
		mRankGameObjectListIndex= mRankGameObjectListIndex+1>=mRankGameObjectList.Count ?0 : mRankGameObjectListIndex+1;
		mRankGameObjectList[mRankGameObjectListIndex].GetComponent<GuiBeatSeekRank>().OnActive(result.mRank);
		mComboMark.GetComponent<GuiComboMark>().UpdateComboCount(result.mComboCount);
		mScoreText.GetComponent<GuiScoreText>().UpdateScore(result.mScore);
	}

	private void Update () 
	{
		if (mMusicController.IsPlaying())
		{
			PlayerType player = mMusicController.GetCurrentPlayer();
			// A new layout is built only when the owner changes, so back-to-back bars with the
			// same owner keep the earlier start points and action index; PlayerType.None never
			// triggers a layout.
			if (player != PlayerType.None && player !=mPlayer){
				CreateNewBeatBar();
			}

			switch (mPlayer){
			case PlayerType.Npc:
				SeekNpcBeat();
				break;
			case PlayerType.My:
				SeekMyBeatBar();
				break;
			}
			// Runs whatever the owner, so icons spawned during an NPC bar keep moving into the
			// player's bar.
			SeekTapPosition();
		}
	}


	private void CreateNewBeatBar(){
		mBeatActionIndex = 0;
		mPlayer = mMusicController.GetCurrentPlayer();
		mBeatBar = mMusicController.GetCurrentBeatBar();
		mInstructStartPointList.Clear();
		float startAngle = 180;
		// For 3 actions subAngle is 45, giving N+2 = 5 points at 135, 90, 45, 0 and -45 degrees,
		// measured from the left along the arc above the tap point.
		float subAngle = (startAngle)/(mBeatBar.mBeatActionSequence.Count+1);
		for (int i=1;i<=mBeatBar.mBeatActionSequence.Count+2;i++){
			float cAngle=startAngle-(subAngle*i);
			float cRadian = cAngle*Mathf.Deg2Rad;
			float cx = Mathf.Cos(cRadian)*mTapActiveRadius;
			float cy = Mathf.Sin(cRadian)*mTapActiveRadius;
			mInstructStartPointList.Add(new Vector3(mTapPosition.x+cx,mTapPosition.y+cy,0));
		}
	}


	private void SeekTapPosition(){
		// The icon clock runs ahead of the audio by the stage timing over 20 plus 0.1 s, so icons
		// are drawn slightly early.
		float currentTime = mMusicController.time+mStageData.GetTiming()/20.0f+mAdjustTime;
		// Walks backwards so RemoveAt does not shift entries that are still to be visited.
		for (int i=mBeatTapActionList.Count-1;i>=0;i--)
		{
			// An icon reporting false from UpdateObject is dropped from tracking and is not
			// updated again here.
			if(!mBeatTapActionList[i].GetComponent<GuiBeatSeekInstruct>().UpdateObject(currentTime)){
				mBeatTapActionList.RemoveAt(i);
			}
		}
	}

	private void SeekSmallBeatBar(){
		// Seconds since the current bar began; the seek bar is scaled to half the longest bar.
		float seekBeatBarTime = mMusicController.time - mBeatBar.mStartTime;
		if (mBeatBar.mBarCount==1){
			// Gives a percentage; with a longest bar of 4 s and 1 s elapsed the rate is 50.
			mSeekBeatBar.GetComponent<GuiBeatSeekBeatBar>().SetPointRate(100.0f*seekBeatBarTime/(mBeatBarMaxLength/2.0f));
		}else{
			// Multi-bar spans restart the seek point halfway: with a longest bar of 4 s, 3 s
			// elapsed gives 100*(3-2)/2 = 50.
			if (seekBeatBarTime > mBeatBarMaxLength/2.0f){
				mSeekBeatBar.GetComponent<GuiBeatSeekBeatBar>().SetPointRate(100.0f*(seekBeatBarTime-mBeatBarMaxLength/2.0f)/(mBeatBarMaxLength/2.0f));
			}else{
				mSeekBeatBar.GetComponent<GuiBeatSeekBeatBar>().SetPointRate(100.0f*seekBeatBarTime/(mBeatBarMaxLength/2.0f));
			}

		}
	}

	private void SeekNpcBeat(){
		SeekSmallBeatBar();

		float currentSeekTime = mMusicController.time;
		float seekBeatBarTime = currentSeekTime - mBeatBar.mStartTime;
		// Consumes at most one action per frame, once the absolute music time passes that action's
		// timing.
		if(mBeatActionIndex<mBeatBar.mBeatActionSequence.Count && currentSeekTime > mBeatBar.mBeatActionSequence[mBeatActionIndex].mBeatTiming){

			// SE再生
			Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.InputTap);

			mBeatActionIndex++;
			// The icon shows the player's upcoming action at the running index, not the NPC action
			// that just fired.
			OnBeatAction viewAction = mMusicController.beatInfo.mMyBeatActionSequence[mTapPositionIndex];
			GameObject seekInstruct = Instantiate(mIconInstruct) as GameObject;
			seekInstruct.transform.SetParent(mGuiBeatPanel.transform);


			// Actions take start points in order, so the first action of a bar starts at the
			// leftmost angle.
			Vector3 cInstructStartPoint = mInstructStartPointList[0];
			mInstructStartPointList.RemoveAt(0);

			// The icon travels from the arc point to the tap point over mTapPositionMoveTime.
			seekInstruct.GetComponent<GuiBeatSeekInstruct>().Initialize(cInstructStartPoint,mTapPosition,viewAction,mTapPositionMoveTime);
			mBeatTapActionList.Add(seekInstruct);
			mTapPositionIndex++;

			// Motion teaching is skipped when no MotionController object was found at Start.
			if (mMotionController != null) {
				mMotionController.TeachMotion (viewAction.mPlayerAction);
			}
		}

	}

	private void SeekMyBeatBar(){
		SeekSmallBeatBar();
		float barLength = mBeatBar.mEndTime-mBeatBar.mStartTime;
		float seekBeatBarTime = mMusicController.time - mBeatBar.mStartTime;
		// Once time passes the bar's own length, the seek point is hidden and the method returns.
		if (seekBeatBarTime  > barLength){
			mSeekBeatBar.GetComponent<GuiBeatSeekBeatBar>().SetPointActive(false);
			return;
		}
	}
}
