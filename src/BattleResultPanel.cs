/*
 * Shows the end-of-battle result panel and animates its numbers. StartResult needs Start to have
 * run first, because it uses the cached mBattleResult. It fills in the stage and difficulty art,
 * decides clear or fail, saves the high score, unlocks content, sets the count-up targets and
 * switches the mode from Wait to Score. While in Score mode, Update calls UpdateScore every frame,
 * and UpdateScore walks through steps guarded by flags: score and achievement count up together,
 * then the combo count, then the rank counts appear at once, then a short wait. When that wait
 * ends, Update moves to Judge and shows the button.
 */
using UnityEngine;

public class BattleResultPanel : MonoBehaviour {

	private ResultPanelMode mMode;

	enum ResultPanelMode
	{
		Wait,
		Score,
		Judge,
		Finish
	}

	enum ScoreAddingProcess
	{
		Score,
		Achievement,
		Combo,
		Perfect,
		Good,
		Nice,
		Bad
	}
	
	private GameObject mBattleResult;
	private GameObject mScore;
	private GameObject mCombo;
	private GameObject mPerfect;
	private GameObject mGood;
	private GameObject mNice;
	private GameObject mBad;
	private GameObject mAchiveBorder;
	private GameObject mButton;
	
	public Sprite BackgroundEasy;
	public Sprite BackgroundNormal;
	public Sprite BackgroundHard;
	public Sprite FontEasy;
	public Sprite FontNormal;
	public Sprite FontHard;
	public Sprite FontStage1;
	public Sprite FontStage2;
	public Sprite FontStage3;
	public Sprite FontStage4;
	public Sprite ImageStage1;
	public Sprite ImageStage2;
	public Sprite ImageStage3;
	public Sprite ImageStage4;

	private GameObject mResultStampClear;
	private GameObject mResultStampFailed;

	private BattleSceneController mSceneController;
	private BattleScoringController mScoreController;

	/// <summary>
	/// Loaded from mProcessTimeScore when the rank counts are shown, then counted down by the last
	/// step of UpdateScore.
	/// </summary>
	private float mProcessTime;
	private float mProcessTimeScore = 0.3f;
	private float mProcessTimeJudge  = 5.0f;
	private bool mIsClear;
	private int mStageId = 1;
	private int mStageDifficuty = 1;
	private StageData mStageData;

	public void StartResult(int id, int difficuty)
	{
		mSceneController = GameObject.Find ("SceneController").GetComponent<BattleSceneController>();
		mScoreController = GameObject.Find ("ScoringController").GetComponent<BattleScoringController>();
		mStageData = GameObject.Find ("StageData").GetComponent<StageData>();
				
		mScore = transform.FindChild("BattleResult").FindChild("Score").FindChild("Score").gameObject;
		mCombo = transform.FindChild("BattleResult").FindChild("Combo").FindChild("Score").gameObject;
		mPerfect = transform.FindChild("BattleResult").FindChild("Perfect").FindChild("Score").gameObject;
		mGood = transform.FindChild("BattleResult").FindChild("Good").FindChild("Score").gameObject;
		mNice = transform.FindChild("BattleResult").FindChild("Nice").FindChild("Score").gameObject;
		mBad = transform.FindChild("BattleResult").FindChild("Bad").FindChild("Score").gameObject;
		mAchiveBorder = transform.FindChild("BattleResult").FindChild("Achievement").FindChild("Border").gameObject;

		mMode = ResultPanelMode.Score;
		
		mBattleResult.transform.localPosition = Vector3.zero;
		mStageId = id;
		mStageDifficuty = difficuty;
		

		switch(id)
		{
		case 1:
			gameObject.transform.FindChild("BattleResult").FindChild("StageName").GetComponent<UnityEngine.UI.Image>().sprite = FontStage1;
			gameObject.transform.FindChild("BattleResult").FindChild("StageImage").GetComponent<UnityEngine.UI.Image>().sprite = ImageStage1;
			break;
		case 2:
			gameObject.transform.FindChild("BattleResult").FindChild("StageName").GetComponent<UnityEngine.UI.Image>().sprite = FontStage2;
			gameObject.transform.FindChild("BattleResult").FindChild("StageImage").GetComponent<UnityEngine.UI.Image>().sprite = ImageStage2;
			break;
		case 3:
			gameObject.transform.FindChild("BattleResult").FindChild("StageName").GetComponent<UnityEngine.UI.Image>().sprite = FontStage3;
			gameObject.transform.FindChild("BattleResult").FindChild("StageImage").GetComponent<UnityEngine.UI.Image>().sprite = ImageStage3;
			break;
		case 4:
			gameObject.transform.FindChild("BattleResult").FindChild("StageName").GetComponent<UnityEngine.UI.Image>().sprite = FontStage4;
			gameObject.transform.FindChild("BattleResult").FindChild("StageImage").GetComponent<UnityEngine.UI.Image>().sprite = ImageStage4;
			break;
		}

		// Clear needs a score strictly above the border for the chosen difficulty. With an easy
		// border of 1000, a score of 1000 fails and 1001 clears. For a difficulty outside 1–3,
		// mIsClear keeps its earlier value.
		switch(difficuty)
		{
		case 1:
			gameObject.transform.FindChild("BattleResult").FindChild("Difficulty").FindChild("Background").GetComponent<UnityEngine.UI.Image>().sprite = BackgroundEasy;
			gameObject.transform.FindChild("BattleResult").FindChild("Difficulty").FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite = FontEasy;
			mIsClear = (mScoreController.score > mStageData.GetStage(id).easyBorderScore);
			break;
		case 2:
			gameObject.transform.FindChild("BattleResult").FindChild("Difficulty").FindChild("Background").GetComponent<UnityEngine.UI.Image>().sprite = BackgroundNormal;
			gameObject.transform.FindChild("BattleResult").FindChild("Difficulty").FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite = FontNormal;
			mIsClear = (mScoreController.score > mStageData.GetStage(id).normalBorderScore);
			break;
		case 3:
			gameObject.transform.FindChild("BattleResult").FindChild("Difficulty").FindChild("Background").GetComponent<UnityEngine.UI.Image>().sprite = BackgroundHard;
			gameObject.transform.FindChild("BattleResult").FindChild("Difficulty").FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite = FontHard;
			mIsClear = (mScoreController.score > mStageData.GetStage(id).hardBorderScore);
			break;
		}
		// The high score is recorded whether or not the stage was cleared.
		mStageData.GetStage (id).UpdateHighScore (difficuty, mScoreController.score);

		// A clear opens stage id+1, with nothing after stage 4, and difficulty difficuty+1 of this
		// stage, with nothing above 3.
		if (mIsClear) {
			if( id < 4)mStageData.GetStage (id+1).UpdateStageOpen ();
		}

		if(mIsClear)
		{
			if(difficuty < 3)mStageData.GetStage(id).UpdateOpen(difficuty+1);
		}


		mMaxScore = mScoreController.score;
		mMaxCombo = mScoreController.maxComboCount;
		// border starts at 1 so that a difficulty outside 1–3 still leaves a nonzero divisor for
		// the percentage below.
		int border = 1;
		switch(mStageDifficuty)
		{
		case 1: border = mStageData.GetStage(mStageId).easyBorderScore;break;
		case 2: border = mStageData.GetStage(mStageId).normalBorderScore;break;
		case 3: border = mStageData.GetStage(mStageId).hardBorderScore;break;
		}
		// The border value is also drawn on the achievement's Border digits.
		mAchiveBorder.GetComponent<BattleResultPanelScore>().UpdateScore(border);
		// This is an integer percent of the border and can pass 100: a score of 1500 with border
		// 1000 gives 150, and 999 gives 99. UpdateScore caps the bar at 100.
		mMaxAchieve = 100 * mScoreController.score / border;

		// Picks the count-up length from the score: under 50 takes 0.1 s, under 500 takes 1 s,
		// under 1000 takes 2 s, and higher scores keep the 3 s default. The gauge sound plays only
		// in the 2 s and 3 s cases.
		if(mMaxScore < 50){
			mSecMaxScore = 0.1f;
		}
		else if(mMaxScore < 500){
			mSecMaxScore = 1f;
		}
		else if(mMaxScore < 1000){
			Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.Guage);
			mSecMaxScore = 2f;
		}
		else{
			Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.Guage);
		}
		// Restarts the countdown from the full duration, so the count-up begins at 0.
		mSecScore = mSecMaxScore;
	}
	
	// Use this for initialization
	void Start () {
		
		// Caches the result block and hides both stamps and the button; UpdateScore and Update
		// show them later.
		mBattleResult = transform.FindChild("BattleResult").gameObject;
		mResultStampClear = transform.FindChild("ResultStampClear").gameObject;
		mResultStampFailed = transform.FindChild("ResultStampFailed").gameObject;
		mButton = transform.FindChild("BattleResult").FindChild("Button").gameObject;
		
		mResultStampClear.SetActive(false);
		mResultStampFailed.SetActive(false);
		mButton.SetActive(false);
	}

	/// <summary>
	/// mMax* hold the count-up targets and mTmp* the last values drawn; mTmp* let UpdateScore skip
	/// a redraw when the integer has not changed.
	/// </summary>
	private int mMaxScore;
	private int mMaxAchieve;
	private int mMaxCombo;
	private int mTmpScore;
	private int mTmpAchieve;
	private int mTmpCombo;

	private void UpdateScore()
	{
		int num;
		
		// Step 1: mSecScore runs from mSecMaxScore down to 0, and the shown value is target ×
		// elapsed / duration. A score of 800 gets a 2 s duration, so after 0.5 s it shows 800 ×
		// 0.5 / 2 = 200.
		if(!mFlagScore){
			mSecScore -= Time.deltaTime;
			// On the frame the timer passes 0 it is clamped, so that frame draws the full target
			// and the step ends. A failed result gets its stamp and sound only here, after the
			// count-up has finished.
			if(mSecScore < 0.0f){
				mSecScore = 0.0f;
				mFlagScore = true;
				if(!mIsClear){
					Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.Failed);
					mResultStampFailed.SetActive(true);
					mResultStampFailed.GetComponent<Animator>().SetTrigger("OnActive");
				}
			}
			num = (int)(mMaxScore*(mSecMaxScore - mSecScore)/mSecMaxScore);
			
			if(mTmpScore != num){
				mTmpScore = num;
				mScore.GetComponent<BattleResultPanelScore>().UpdateScore(num);
			}
			
			// Achievement uses the same elapsed fraction. With mMaxAchieve at 150, the bar reaches
			// 100 once two thirds of the time has passed and stays capped after that.
			num = (int)(mMaxAchieve*(mSecMaxScore - mSecScore)/mSecMaxScore);
			if(num >= 100){
				num = 100;
			}
			if(mTmpAchieve != num)
			{
				mTmpAchieve = num;
				GameObject achievementSlider = gameObject.transform.FindChild("BattleResult").FindChild("Achievement").FindChild("Slider").gameObject;
				achievementSlider.GetComponent<UnityEngine.UI.Slider>().value = num;

				// mTmpClearCheck makes the clear sound and stamp fire once, even if 100 is reached
				// on several frames; a score equal to the border reaches 100 but does not clear.
				if(!mTmpClearCheck && mIsClear && num == 100){
					mTmpClearCheck = true;
					Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.Clear);

					mResultStampClear.SetActive(true);
					mResultStampClear.GetComponent<Animator>().SetTrigger("OnActive");
				}
			}
			
		
		}
		else if(!mFlagCombo){
			// Step 2: the combo counts up over mSecMaxCombo (0.3 s) in the same way, but it is
			// redrawn on every frame.
			mSecCombo -= Time.deltaTime;
			if(mSecCombo < 0.0f){
				mSecCombo = 0.0f;
				mFlagCombo = true;
			}

			num = (int)(mMaxCombo*(mSecMaxCombo - mSecCombo)/mSecMaxCombo);
			
			mCombo.GetComponent<BattleResultPanelScore>().UpdateScore(num);
		}
		else if(!mFlagRank){
			// Step 3 runs in a single frame: it sets all four rank counts and arms the final wait
			// of mProcessTimeScore seconds.
			mFlagRank = true;
			mProcessTime = mProcessTimeScore;
			mPerfect.GetComponent<BattleResultPanelScore>().UpdateScore(mScoreController.rankSCount);
			mGood.GetComponent<BattleResultPanelScore>().UpdateScore(mScoreController.rankACount);
			mNice.GetComponent<BattleResultPanelScore>().UpdateScore(mScoreController.rankBCount);
			mBad.GetComponent<BattleResultPanelScore>().UpdateScore(mScoreController.rankMissCount);
		}
		else if(mAddingScore){
			// Step 4: once the wait drops below 0, mAddingScore goes false and Update leaves Score
			// mode.
			mProcessTime -= Time.deltaTime;
			if(mProcessTime < 0.0f){
				mAddingScore = false;
			}
			
		}
	}
	
	/// <summary>
	/// These durations are in seconds; StartResult overwrites mSecMaxScore for scores under 1000.
	/// </summary>
	private float mSecMaxScore = 3.0f;
	private float mSecMaxCombo = 0.3f;
	private float mSecScore = 3.0f;
	private float mSecCombo = 0.3f;
	/// <summary>
	/// mAddingScore starts true and only the last step clears it; the mFlag* fields mark the
	/// finished steps of UpdateScore.
	/// </summary>
	private bool mAddingScore = true;
	private bool mFlagScore;
	private bool mFlagAchieve;
	private bool mFlagCombo;
	private bool mFlagRank;
	private bool mTmpClearCheck;
	
	// Update is called once per frame
	void Update () {
		// Only Score mode does any work. Moving to Judge stops further calls to UpdateScore while
		// the button stays shown.
		if( mMode == ResultPanelMode.Score ){			
			UpdateScore();

			if(!mAddingScore){
				mMode = ResultPanelMode.Judge;
				mButton.SetActive(true);
			}
		}
	}
}
