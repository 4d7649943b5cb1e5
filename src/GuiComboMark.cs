/*
 * Draws a combo count with digit sprites. It uses a one-, two- or three-digit layout of child
 * images (Num11; Num21–Num22; Num31–Num33). Each update resets the Animator to Default and fires
 * that layout's trigger.
 */
using UnityEngine;

public class GuiComboMark : MonoBehaviour {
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

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateComboCount(int count) {
		// Counts of 0 or 1 are ignored, so a combo appears from 2 onward.
		if(count <= 1) {
			return;
		}

		// 桁数
		if(count < 10) {
			var image = gameObject.transform.FindChild("Num11").FindChild("Image").GetComponent<UnityEngine.UI.Image>();
			SetNum(image, count);
			// Playing Default before the trigger restarts the animation, so consecutive combos
			// replay it.
			GetComponent<Animator>().Play("Default");
			GetComponent<Animator>().SetTrigger("OnActive1");
		}else if(count < 100) {
			// In the two-digit layout, pass 0 puts the ones digit in Num22 and pass 1 puts the
			// tens in Num21; 47 gives Num22 7 and Num21 4.
			for(int i = 0; i < 2; i++) {
				var image = i == 0 ? gameObject.transform.FindChild("Num22").FindChild("Image").GetComponent<UnityEngine.UI.Image>() : gameObject.transform.FindChild("Num21").FindChild("Image").GetComponent<UnityEngine.UI.Image>();
				int number = i == 0 ? count % 10 : count / 10;
				SetNum(image, number);
			}
			GetComponent<Animator>().Play("Default");
			GetComponent<Animator>().SetTrigger("OnActive2");
		}else{
			for(int i = 0; i < 3; i++) {
				var image = i == 0 ? gameObject.transform.FindChild("Num33").FindChild("Image").GetComponent<UnityEngine.UI.Image>() : 
					i == 1 ? gameObject.transform.FindChild("Num32").FindChild("Image").GetComponent<UnityEngine.UI.Image>() :
						gameObject.transform.FindChild("Num31").FindChild("Image").GetComponent<UnityEngine.UI.Image>();
				// 305 gives Num33 5, Num32 0 and Num31 3. At 1000 or more, count/100 exceeds 9,
				// which SetNum has no sprite for.
				int number = i == 0 ? count % 10 : i == 1 ? count / 10 % 10 :count / 100;
				SetNum(image, number);
			}
			GetComponent<Animator>().Play("Default");
			GetComponent<Animator>().SetTrigger("OnActive3");
		}
	}

	/// <summary>
	/// Numbers outside 0–9 leave the image's sprite unchanged.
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
