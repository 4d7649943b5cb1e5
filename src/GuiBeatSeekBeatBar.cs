/*
 * Positions a marker along a bar between its StartPoint and EndPoint children, given a 0–100
 * percentage. The marker stays hidden until the first rate change shows it.
 */
using UnityEngine;

public class GuiBeatSeekBeatBar : MonoBehaviour {
	private Vector3 mStartPoint;
	private Vector3 mEndPoint;
	private Vector3 mPointRange;
	private Vector3 mTmpPoint;
	private GameObject mPoint;
	private float mRate;
	private bool mIsPointActive = true;

	// Use this for initialization
	void Start () {
		mPoint = gameObject.transform.FindChild ("Point").gameObject;
		mStartPoint = gameObject.transform.FindChild ("StartPoint").transform.localPosition;
		mEndPoint = gameObject.transform.FindChild ("EndPoint").transform.localPosition;
		mPointRange = mEndPoint - mStartPoint;
		mTmpPoint = Vector3.zero;
		SetPointActive (false);
	}

	public void SetPointRate(float rate) {
		// mRate starts at 0, so a first call with 0 returns early and leaves the point hidden.
		if (mRate == rate) {
			return;
		}
		SetPointActive (true);
		mPoint.transform.localPosition = ConvertRateToPoint (rate);
		mRate = rate;
	}

	public void SetPointActive(bool active) {
		if (mIsPointActive != active) {
			mPoint.SetActive (active);
			mIsPointActive = active;
		}
	}

	private Vector3 ConvertRateToPoint(float rate) {
		// Clamps the rate to 0–100. With start x -100, range x 200 and rate 25, x is -100 +
		// 200*25/100 = -50; rate 150 lands on the end point. z stays 0.
		float rateClamp = (rate < 0.0f ? 0.0f : rate > 100.0f ? 100.0f : rate);
		mTmpPoint.x = mStartPoint.x + mPointRange.x * rateClamp / 100.0f;
		mTmpPoint.y = mStartPoint.y + mPointRange.y * rateClamp / 100.0f;
		return mTmpPoint;
	}
}
