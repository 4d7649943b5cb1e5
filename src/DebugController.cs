/*
 * Each frame this writes the battle scene mode into a Text found by name, and while music plays it
 * also writes the elapsed time and the current player. AddingScore queues a scoring result with a
 * three-second lifetime. Update counts each entry down, drops the expired ones and rebuilds the
 * list text from those left. Start looks up SceneController and MusicController by name, and
 * Update relies on both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows scene mode, music time and recent scoring results on screen for a few seconds each.
/// </summary>
public class DebugController : MonoBehaviour {
	/// <summary>
	/// Pairs one scoring result with the seconds it has left on screen.
	/// </summary>
	public class DebugActionScoreResult {
		public DebugActionScoreResult(ActionScoreResult result, float time) {
			mResult = result;
			mTime = time;
		}
		public ActionScoreResult mResult;
		/// <summary>
		/// The constructor always overwrites this with its time argument.
		/// </summary>
		public float mTime = 3.0f;
		
		/// <summary>
		/// Returns false once the remaining time reaches zero or below, which tells the caller to
		/// remove the entry.
		/// </summary>
		public bool Update() {
			mTime -= Time.deltaTime;
			return (0.0f<mTime);
		}
	}
	
	private BattleSceneController mSceneController;
	private BattleMusicController mMusicController;
	private List<DebugActionScoreResult> mActionScoreList = new List<DebugActionScoreResult> ();
	
	private void Start () {
		mSceneController = GameObject.Find ("SceneController").GetComponent<BattleSceneController>();
		mMusicController = GameObject.Find ("MusicController").GetComponent<BattleMusicController>();
	}
	
	private void Update () {
		GameObject.Find ("DebugModeText").GetComponent<UnityEngine.UI.Text> ().text
			= "Scene Mode : " + mSceneController.mode.ToString ();
		
		if (mMusicController.IsPlaying ()) {
			float time = mMusicController.time;
			// For 125.5 seconds, minute is 2, second is 5 and msecond is 50, which shows as
			// "02:05.50".
			int minute = (int)time / 60;
			int second = (int)(time - minute * 60);
			// Hundredths of a second, padded to two digits, so 5 hundredths shows as ".05".
			int msecond = (int)(time % 1.0f * 100);
			string timeStr = string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second) + "." + string.Format("{0:D2}", msecond);
			GameObject.Find ("DebugMusicTimeText").GetComponent<UnityEngine.UI.Text> ().text
				= "Time : " + timeStr;
			GameObject.Find ("DebugMusicPlayerText").GetComponent<UnityEngine.UI.Text> ().text
				= "Player : " + mMusicController.GetCurrentPlayer().ToString ();
		}
		
		string debugListText = string.Empty;
		// Walks backward so RemoveAt does not skip the entry after a removed one; the newest
		// entries are listed first.
		for (int i=mActionScoreList.Count-1; 0<=i; i--) {
			if (!mActionScoreList[i].Update()) {
				mActionScoreList.RemoveAt(i);
			} else {
				// The action is left-aligned in 5 characters, the score right-aligned in 5 and the
				// combo right-aligned in 3.
				debugListText += " Action : " + string.Format("{0, -5}", mActionScoreList[i].mResult.mAction.ToString ())
					+ " S : " + string.Format ("{0, 5}", mActionScoreList[i].mResult.mAddedScore)
						+ " C : " + string.Format ("{0, 3}", mActionScoreList[i].mResult.mComboCount) 
							+ " [" + mActionScoreList[i].mResult.mRank.ToString () + "]"
								+ Environment.NewLine;
			}
		}
		GameObject.Find ("DebugActionScoreListText").GetComponent<UnityEngine.UI.Text> ().text = debugListText;
	}
	
	public void AddingScore (ActionScoreResult result) {
		// Each call adds a separate entry, even for a result already listed.
		mActionScoreList.Add (new DebugActionScoreResult (result, 3.0f));
	}
}
