/*
 * A scene component that builds the table of four stages in Start and keeps the audio volume and
 * timing settings in PlayerPrefs. GetStage works only after Start has run, and only for ids 1 to
 * 4. The volume and timing getters write their default on first read, so a missing key is created
 * as a side effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageData : MonoBehaviour
{
		
		private Dictionary<int, Stage> mStageList = new Dictionary<int, Stage> ();
		private string mBGMVolumePlayerPrefsKey = "BGMVolume";
		private string mSEVolumePlayerPrefsKey = "SEVolume";
		private string mTimingPlayerPrefsKey = "Timing";
		/// <summary>
		/// Building each Stage reads PlayerPrefs and may write to it. The three numbers are the
		/// easy, normal and hard border scores.
		/// </summary>
		void Start ()
		{
				mStageList [1] = new Stage (1, "HipHop Stage", 1170, 1980, 2160);
				mStageList [2] = new Stage (2, "Rock Stage", 1530, 2610, 2790);
				mStageList [3] = new Stage (3, "Waltz Stage", 4185, 5535, 5715);
				mStageList [4] = new Stage (4, "Techno Stage", 3870, 5085, 5580);
		}
		
		void Update ()
		{
		}
		
		//IDとステージ情報を割り付ける
		public Stage GetStage (int stageId)
		{
				// The dictionary indexer throws KeyNotFoundException for an id with no entry,
				// including any call made before Start.
				return mStageList [stageId];
		}
		
		
		public float GetBGMVolume ()
		{
				if (!PlayerPrefs.HasKey (mBGMVolumePlayerPrefsKey)) {
						PlayerPrefs.SetFloat (mBGMVolumePlayerPrefsKey, 0.8f);
						return 0.8f;
				}
				return PlayerPrefs.GetFloat (mBGMVolumePlayerPrefsKey);
		}
		
		/// <summary>
		/// Returns true only when the value differs from the stored one; reading it first may store
		/// the 0.8 default. Example: with 0.8 stored, a new value of 0.5 writes and returns true,
		/// while 0.8 returns false.
		/// </summary>
		public bool UpdateBGMVolume (float volume)
		{
				float prevScore = GetBGMVolume ();
		
				if (volume != prevScore) {
						PlayerPrefs.SetFloat (mBGMVolumePlayerPrefsKey, volume);
						return true;
				}
				return false;
		}
		
		public float GetSEVolume ()
		{
				if (!PlayerPrefs.HasKey (mSEVolumePlayerPrefsKey)) {
						PlayerPrefs.SetFloat (mSEVolumePlayerPrefsKey, 0.8f);
						return 0.8f;
				}
				return PlayerPrefs.GetFloat (mSEVolumePlayerPrefsKey);
		}
		
		/// <summary>
		/// Uses the same compare-then-write rule as the BGM volume, on its own key.
		/// </summary>
		public bool UpdateSEVolume (float volume)
		{
				float prevScore = GetSEVolume ();
		
				if (volume != prevScore) {
						PlayerPrefs.SetFloat (mSEVolumePlayerPrefsKey, volume);
						return true;
				}
				return false;
		}
		
		public int GetTiming ()
		{
				if (!PlayerPrefs.HasKey (mTimingPlayerPrefsKey)) {
						PlayerPrefs.SetInt (mTimingPlayerPrefsKey, 0);
						return 0;
				}
				return PlayerPrefs.GetInt (mTimingPlayerPrefsKey);
		}
		
		/// <summary>
		/// Writes on every call with no comparison; the parameter holds the timing value despite
		/// its name.
		/// </summary>
		public void UpdateTiming (int volume)
		{
				PlayerPrefs.SetInt (mTimingPlayerPrefsKey, volume);
		}
		
}
