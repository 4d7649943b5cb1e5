/*
 * Draws a non-negative integer as a row of digit sprites on children named Num0 (ones) up to
 * Num{mNumberLength-1}, hiding leading zeros. Start builds the child and digit arrays, so
 * UpdateScore works only after Start has run.
 */
using UnityEngine;

public class BattleResultPanelScore : MonoBehaviour {

	public Sprite SpriteNum0;
	public Sprite SpriteNum1;
	public Sprite SpriteNum2;
	public Sprite SpriteNum3;
	public Sprite SpriteNum4;
	public Sprite SpriteNum5;
	public Sprite SpriteNum6;
	public Sprite SpriteNum7;
	public Sprite SpriteNum8;
	public Sprite SpriteNum9;

	private int mScore;
	private int mCurrentScore;
	private int mAddingScoreByFrame = 10000;
	/// <summary>
	/// This is public so each instance can set its number of digit slots. Digits above this length
	/// are dropped, so 123456 with 5 slots shows 23456.
	/// </summary>
	public int mNumberLength = 5;
	private GameObject[] mGameObjectList;
	private int[] mNumberList;

	// Use this for initialization
	void Start () {
		mGameObjectList = new GameObject[mNumberLength];
		mNumberList = new int[mNumberLength];
		for(int i = 0; i<mNumberLength; i++){
			mGameObjectList[i] = gameObject.transform.FindChild("Num" + i.ToString ()).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateScore(int score)
	{
		mScore = score;
		mCurrentScore = mScore;
		SetNumberImage();
	}

	private void SetNumberImage()
	{
		bool flag = false;
		for(int i = 0; i < mNumberLength; i++)
		{
			mNumberList[i] = mCurrentScore / (int)Mathf.Pow(10, i) % 10;
		}
		// Walks from the highest digit down, hiding zeros until the first nonzero digit. Num0 is
		// always shown, so 0 appears as a single 0. For 305 with 5 slots, Num4 and Num3 are hidden
		// and the rest show 3, 0, 5.
		for(int i = mNumberLength - 1; i >= 0; i--)
		{
			if( !flag && mNumberList[i] == 0 && i > 0)
			{
				mGameObjectList[i].SetActive(false);
			}
			else
			{
				flag = true;
				mGameObjectList[i].SetActive(true);
				UnityEngine.UI.Image img = mGameObjectList[i].GetComponent<UnityEngine.UI.Image>();
				SetNum (img, mNumberList[i]);
			}
		}
	}

	private void SetNum(UnityEngine.UI.Image image,int num)
	{
		switch(num){
		case 1:
		image.sprite = SpriteNum1;
			break;
		case 2:
			image.sprite = SpriteNum2;
			break;
		case 3:
			image.sprite = SpriteNum3;
			break;
		case 4:
			image.sprite = SpriteNum4;
			break;
		case 5:
			image.sprite = SpriteNum5;
			break;
		case 6:
			image.sprite = SpriteNum6;
			break;
		case 7:
			image.sprite = SpriteNum7;
			break;
		case 8:
			image.sprite = SpriteNum8;
			break;
		case 9:
			image.sprite = SpriteNum9;
			break;
		case 0:
			image.sprite = SpriteNum0;
			break;
		}
	}
}
