/*
 * Counts a text score toward the value given to UpdateScore by at most 4 per frame. It drops at
 * once when the new value is lower. The text is rewritten every frame.
 */
using UnityEngine;

public class TextScoreGameObject : MonoBehaviour {
	// スコア
	private int mScore;
	// 現在のスコア部分
	private int mCurrentScore;

	// 最大何回に上がるか
	private int mAddingScoreByFrame = 4;

	// 入力
	public void UpdateScore(int score) {
		mScore = score;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(mScore > mCurrentScore) {
			int adding = mAddingScoreByFrame;
			if(mScore < mCurrentScore + adding) {
				adding = mScore - mCurrentScore;
			}
			mCurrentScore += adding;
		}else if(mScore < mCurrentScore) {
			mCurrentScore = mScore;
		}

		Transform score = gameObject.transform.FindChild ("ScoreBackground").FindChild ("Score");
		// The format groups thousands, so 12345 shows as 12,345, with the separator set by the
		// current culture, and 0 shows as "0".
		score.GetComponentInChildren<UnityEngine.UI.Text> ().text = string.Format ("{0:#,##0}", mCurrentScore);
	}
}
