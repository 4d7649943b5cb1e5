/*
 * Judges timed player inputs against the song's beat sequence and keeps the score, combo and
 * per-rank tallies. DoAction stores an input with the music time. The next Update matches it to
 * the next unjudged beat, grades the timing gap, reports hits to the scene controller, then clears
 * the input. Update also counts a miss and moves past any beat left unhit for longer than the B
 * window.
 */
using System;
using UnityEngine;

public class BattleScoringController : MonoBehaviour {
	/// <summary>
	/// Tuning shared by all instances: timing windows in seconds and the points each rank gives.
	/// </summary>
	public static int mScoreMiss = 0;
	public static float mTimingMaxRange = 1.0f;

	public static float mTimingGapS = 0.2f;
	public static float mTimingGapA = 0.3f;
	public static float mTimingGapB = 0.4f;
	
	public static int mScoreS = 50;
	public static int mScoreA = 24;
	public static int mScoreB = 8;
	
	private BattleMusicController mMusicController;
	private BattleSceneController mSceneController;
	private int mPreviousHitIndex = -1;
	private int mComboCount = 0;
	private int mScore = 0;
	private int mRankSCount = 0;
	private int mRankACount = 0;
	private int mRankBCount = 0;
	private int mRankMissCount = 0;
	private int mMaxComboCount = 0;

	private Rank mLatestRank = Rank.Miss;

	private OnBeatAction mPlayerAction = new OnBeatAction ();
	private ActionScoreResult mLatestResult = new ActionScoreResult (PlayerAction.None, 0, 0, 0, Rank.Miss);
	
	public int score {
		get {return mScore;}
	}
	public int rankSCount {
		get {return mRankSCount;}
	}
	public int rankACount {
		get {return mRankACount;}
	}
	public int rankBCount {
		get {return mRankBCount;}
	}
	public int rankMissCount {
		get {return mRankMissCount;}
	}
	public int maxComboCount {
		get {return mMaxComboCount;}
	}
	public ActionScoreResult latestResult {
		get {return mLatestResult;}
	}
	/// <summary>
	/// Only the latest call in a frame counts, because Update reads and then clears this single
	/// slot.
	/// </summary>
	public void DoAction (PlayerAction type) {
		mPlayerAction.mBeatTiming = mMusicController.time;
		mPlayerAction.mPlayerAction = type;
	}
	
	private void Start () {
		mSceneController = GameObject.Find ("SceneController").GetComponent<BattleSceneController>();
		mMusicController = GameObject.Find ("MusicController").GetComponent<BattleMusicController>();
	}
	
	private void Update () {
		int latestScore = 0;
		BeatInfo info = mMusicController.beatInfo;
		
		if (mMusicController.IsPlaying ()&&mPlayerAction.mPlayerAction!=PlayerAction.None) {
			int index = mMusicController.beatMyActionIndex;
			// Judging never skips ahead: if the music's index is past the next unjudged beat, the
			// input is checked against that beat instead.
			if (index<0) {
				index=0;
			} else if (mPreviousHitIndex+1<index) {
				index = mPreviousHitIndex+1;
			}

			OnBeatAction currentAction = info.mMyBeatActionSequence[index];
			float diff = mPlayerAction.mBeatTiming - currentAction.mBeatTiming;
			
			mLatestRank = Rank.Miss;
			// An input more than 1 s off, on an already-hit beat, or of the wrong type scores
			// nothing. It breaks the combo but does not add to the miss count.
			if (mTimingMaxRange< Mathf.Abs(diff)) {
				latestScore = 0;
			} else if (index==mPreviousHitIndex) {
				latestScore = 0;
			} else if (currentAction.mPlayerAction!=mPlayerAction.mPlayerAction) {
				latestScore = 0;
			} else {
				
				latestScore = GetCurrentScore (mPlayerAction.mPlayerAction, diff);
			}
			
			if (0<latestScore) {
				mPreviousHitIndex = index;
				mScore += latestScore;
				mComboCount++;
				if (mMaxComboCount<mComboCount) mMaxComboCount=mComboCount;
				mLatestResult = new ActionScoreResult(mPlayerAction.mPlayerAction, latestScore, mScore, mComboCount, mLatestRank);
				mSceneController.AddingScore(mLatestResult);
			} else {
				mComboCount = 0;
			}
		}
		
		// Expires at most one beat per frame. Once the next unjudged beat is more than mTimingGapB
		// in the past, it counts as a miss and judging moves on to the following beat.
		if (mMusicController.IsPlaying ()) {
			if (mPreviousHitIndex+1<info.mMyBeatActionSequence.Count) {
				if (info.mMyBeatActionSequence [mPreviousHitIndex+1].mBeatTiming+ mTimingGapB< mMusicController.time) {
					mComboCount = 0;
					mRankMissCount++; //リズムを刻んだならこちら
					mPreviousHitIndex++;
					mLatestResult = new ActionScoreResult (PlayerAction.None, 0, mScore, mComboCount, Rank.Miss);
					mSceneController.AddingScore (mLatestResult);
				}
			}
		}
		mPlayerAction.mBeatTiming = 0;
		mPlayerAction.mPlayerAction = PlayerAction.None;
	}
	
	
	/// <summary>
	/// Grades by the absolute gap: under 0.2 is S for 50, 0.2 to under 0.3 is A for 24, 0.3 to
	/// under 0.4 is B for 8, and anything larger is Miss for 0. A gap of -0.25 gives A. It also
	/// sets mLatestRank and bumps that rank's tally, but a Miss here does not raise the miss tally.
	/// </summary>
	private int GetCurrentScore (PlayerAction action, float timingGap) {
		int point = 0;
		float gap = Mathf.Abs (timingGap);
		if (mTimingGapB<=gap) {
			point = mScoreMiss;
			mLatestRank = Rank.Miss;
		} else if (mTimingGapA<=gap) {
			point = mScoreB;
			mLatestRank = Rank.B;
			mRankBCount++;
		} else if (mTimingGapS<=gap) {
			point = mScoreA;
			mLatestRank = Rank.A;
			mRankACount++;
		} else {
			point = mScoreS;
			mLatestRank = Rank.S;
			mRankSCount++;
		}
		return point;
	}
}

/// <summary>
/// Snapshot passed to the scene controller: the action, the points just added, the running total,
/// the current combo and the rank.
/// </summary>
public class ActionScoreResult {
	public ActionScoreResult(PlayerAction action, int addedScore, int score, int combo, Rank rank) {
		mAction = action;
		mAddedScore = addedScore;
		mScore = score;
		mComboCount = combo;
		mRank = rank;
	}
	public PlayerAction mAction;
	public int mScore;
	public int mAddedScore;
	public int mComboCount;
	public Rank mRank = Rank.Miss;
}
