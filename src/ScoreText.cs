/*
 * Shows a five-digit score with sprites and updates the display immediately on each UpdateScore.
 * It has no counting animation. The children Num0–Num4 hold the digits, Num0 being the ones place.
 * Start must run before the first UpdateScore so the arrays exist.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour {
	// スコア
	private int mScore;

	// イメージ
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

	private int mNumberLength = 5;	// 数字の長さ

	private GameObject[] mGameObjectList;
	private int[] mNumberList;

	// Use this for initialization
	void Start () {
		mGameObjectList = new GameObject[mNumberLength];
		mNumberList = new int[mNumberLength];
		for(int i = 0; i < mNumberLength; i++) {
			mGameObjectList[i] = gameObject.transform.FindChild("Num" + i).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void UpdateScore(int score) {
		mScore = score;
		// The display changes on the same call, unlike the counting score display.
		SetNumberImage();
	}

	// スコアイメージの更新
	private void SetNumberImage() {
		bool isStart = false;
		for(int i = 0; i < mNumberLength; i++) {
			// Digit i is (score / 10^i) % 10; 40710 gives [0,1,7,0,4]. Anything above 99999 loses
			// its higher digits.
			mNumberList[i] = mScore / (int)Mathf.Pow(10.0f, i) % 10;
		}
		// 小さい方から表示する
		for(int i = mNumberLength-1; i >= 0; i--) {
			// Leading zeros from the top index are hidden until the first nonzero digit. The ones
			// digit always shows, so 0 displays as "0".
			if(!isStart && mNumberList[i] == 0 && i > 0) {
				mGameObjectList[i].SetActive(false);
			}else {
				isStart = true;
				mGameObjectList[i].SetActive(true);
				var image = mGameObjectList[i].GetComponent<UnityEngine.UI.Image>();
				SetNum(image, mNumberList[i]);
			}
		}
	}

	/// <summary>
	/// Values outside 0–9 leave the sprite as it was.
	/// </summary>
	private void SetNum(UnityEngine.UI.Image image, int num) {
		switch(num) { 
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
