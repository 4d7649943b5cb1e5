/*
 * Holds one stage's name, beat data paths, per-difficulty clear scores and saved progress.
 * Difficulties are numbered 1 to 3 for easy, normal and hard, and every path and PlayerPrefs key
 * is built from the stage id and that number. The constructor loads high scores and unlock flags
 * from PlayerPrefs. It writes the unlock key when it is missing for stage 1 and for difficulty 1,
 * so those start open. The Update methods change PlayerPrefs and the cached field together, which
 * keeps the getters matching what is stored.
 */
using UnityEngine;

public class Stage
{
		/// <summary>
		/// The constructor replaces every one of these initial values.
		/// </summary>
		private string mName = "HipHop Stage";
		private string mEasyFilePath = "BeatInfo/Beat1_1";
		private string mNormalFilePath = "BeatInfo/Beat1_2";
		private string mHardFilePath = "BeatInfo/Beat1_3";
		private int mEasyBorderScore = 1000;
		private int mNormalBorderScore = 1500;
		private int mHardBorderScore = 2000;
		private int mStageId;
		private int mEasyHighScore;
		private int mNormalHighScore;
		private int mHardHighScore;
		private bool mStageOpenFlag = true;
		private bool mEasyOpenFlag = true;
		private bool mNormalOpenFlag = true;
		private bool mHardOpenFlag = true;
		
		/// <summary>
		/// mStageId must be set first, because the path and key helpers read it.
		/// </summary>
		public Stage (int id, string name, int easyBorder, int normalBorder, int hardBorder)
		{
				mStageId = id;
				mName = name;
				mEasyFilePath = GetDataFilePath (1);
				mNormalFilePath = GetDataFilePath (2);
				mHardFilePath = GetDataFilePath (3);
				mEasyBorderScore = easyBorder;
				mNormalBorderScore = normalBorder;
				mHardBorderScore = hardBorder;
		
				mEasyHighScore = GetHishScore (1);
				mNormalHighScore = GetHishScore (2);
				mHardHighScore = GetHishScore (3);
		
				// Reading the unlock state can write PlayerPrefs: GetStageOpen and GetOpen create
				// the key for stage 1 and difficulty 1 when it is absent.
				mStageOpenFlag = GetStageOpen ();
				mEasyOpenFlag = GetOpen (1);
				mNormalOpenFlag = GetOpen (2);
				mHardOpenFlag = GetOpen (3);
		}
		
		public string name {
				get {
						return mName;
				}
		}
		
		public string easyFilePath {
				get {
						return mEasyFilePath;
				}
		}
		
		public string normalFilePath {
				get {
						return mNormalFilePath;
				}
		}
		
		public string hardFilePath {
				get {
						return mHardFilePath;
				}
		}
		
		public int easyBorderScore {
				get {
						return mEasyBorderScore;
				}
		}
		
		public int normalBorderScore {
				get {
						return mNormalBorderScore;
				}
		}
		
		public int hardBorderScore {
				get {
						return mHardBorderScore;
				}
		}
		
		public int easyHighScore {
				get {
						return mEasyHighScore;
				}
		}
		
		public int normalHighScore {
				get {
						return mNormalHighScore;
				}
		}
		
		public int hardHighScore {
				get {
						return mHardHighScore;
				}
		}
		
		public bool stageOpen {
				get {
						return mStageOpenFlag;
				}
		}
		
		public bool easyOpen {
				get {
						return mEasyOpenFlag;
				}
		}
		
		public bool normalOpen {
				get {
						return mNormalOpenFlag;
				}
		}
		
		public bool hardOpen {
				get {
						return mHardOpenFlag;
				}
		}
		
		/// <summary>
		/// Stores the score only when it beats the saved value, so a tie is not saved. Example:
		/// with 1500 saved, a score of 1600 on difficulty 2 writes HighScore_&lt;id&gt;_2 and
		/// returns true, while 1500 returns false. A difficulty outside 1 to 3 still writes its key
		/// and returns true, but no field changes.
		/// </summary>
		public bool UpdateHighScore (int difficulty, int score)
		{
				//保存されていたスコアを取得
				int prevScore = GetHishScore (difficulty);
		
				//ハイスコアを更新してたら更新する
				if (prevScore < score) {
						PlayerPrefs.SetInt (GetPlayerPrefsHighScoreKey (difficulty), score);
						switch (difficulty) {
						case 1:
								mEasyHighScore = score;
								break;
						case 2:
								mNormalHighScore = score;
								break;
						case 3:
								mHardHighScore = score;
								break;
						}
						return true;
				}
				return false;
		}
		
		/// <summary>
		/// Returns 0 when no score is stored for that difficulty.
		/// </summary>
		private int GetHishScore (int difficulty)
		{
				int score = 0;
				string key = GetPlayerPrefsHighScoreKey (difficulty);
		
				if (PlayerPrefs.HasKey (key)) {
						score = PlayerPrefs.GetInt (key);
				}
		
				return score;
		}
		
		/// <summary>
		/// A missing key means locked, except for stage 1, which is unlocked and saved on its first
		/// read.
		/// </summary>
		private bool GetStageOpen ()
		{
				bool temp = false;
				string key = GetPlayerPrefsStageOpenKey ();
				if (PlayerPrefs.HasKey (key)) {
						// Any stored value other than 1 reads as locked.
						temp = (PlayerPrefs.GetInt (key) == 1);
				} else if (mStageId == 1) {//最初だけ
						UpdateStageOpen ();
						temp = true;
				}
				return temp;
		}
		
		/// <summary>
		/// Writes the key only if it is absent. It returns false when the key already exists, even
		/// if the stored value is not 1, and the flag is then left as it was.
		/// </summary>
		public bool UpdateStageOpen ()
		{
				string key = GetPlayerPrefsStageOpenKey ();
				if (!PlayerPrefs.HasKey (key)) {
						PlayerPrefs.SetInt (key, 1);
						mStageOpenFlag = true;
						return true;
				}
				return false;
		}
		
		/// <summary>
		/// Uses the same rule per difficulty: a missing key means locked, except for difficulty 1,
		/// which is unlocked and saved.
		/// </summary>
		private bool GetOpen (int difficulty)
		{
				bool temp = false;
				string key = GetPlayerPrefsOpenKey (difficulty);
				if (PlayerPrefs.HasKey (key)) {
						temp = (PlayerPrefs.GetInt (key) == 1);
				} else if (difficulty == 1) {//最初だけ
						UpdateOpen (difficulty);
						temp = true;
				}
				return temp;
		}
		
		/// <summary>
		/// Writes the difficulty's unlock key once; an existing key is left alone and false is
		/// returned. For a number outside 1 to 3 the key is written but no field changes.
		/// </summary>
		public bool UpdateOpen (int difficulty)
		{
				string key = GetPlayerPrefsOpenKey (difficulty);
				if (!PlayerPrefs.HasKey (key)) {
						PlayerPrefs.SetInt (key, 1);
						switch (difficulty) {
						case 1:
								mEasyOpenFlag = true;
								break;
						case 2:
								mNormalOpenFlag = true;
								break;
						case 3:
								mHardOpenFlag = true;
								break;
						}
						return true;
				}
				return false;
		}
		
		/// <summary>
		/// Stage 2 with difficulty 3 gives BeatInfo/Beat2_3.
		/// </summary>
		private string GetDataFilePath (int difficulty)
		{
				return "BeatInfo/Beat" + mStageId + "_" + difficulty;
		}
		
		/// <summary>
		/// Stage 2 with difficulty 1 gives HighScore_2_1.
		/// </summary>
		private string GetPlayerPrefsHighScoreKey (int difficulty)
		{
				return "HighScore_" + mStageId + "_" + difficulty;
		}
		
		/// <summary>
		/// Open_&lt;id&gt; differs from the difficulty keys Open_&lt;id&gt;_&lt;n&gt; by the
		/// suffix, so the stage flag and the difficulty flags are stored separately.
		/// </summary>
		private string GetPlayerPrefsStageOpenKey ()
		{
				return "Open_" + mStageId;
		}
		
		private string GetPlayerPrefsOpenKey (int difficulty)
		{
				return "Open_" + mStageId + "_" + difficulty;
		}
}
