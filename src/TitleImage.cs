/*
 * Shows a stage title. StartAnimation picks the sprite for stage 1–4 and fires the OnPassive
 * trigger, and AnimationCallback destroys the object, so each instance shows one title.
 */
using UnityEngine;

public class TitleImage : MonoBehaviour {

	public Sprite TitleStage1;
	public Sprite TitleStage2;
	public Sprite TitleStage3;
	public Sprite TitleStage4;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartAnimation(int id)
	{
		// An id outside 1–4 keeps the current sprite but still plays the animation.
		switch(id)
		{
		case 1: GetComponent<UnityEngine.UI.Image>().sprite = TitleStage1;break;
		case 2: GetComponent<UnityEngine.UI.Image>().sprite = TitleStage2;break;
		case 3: GetComponent<UnityEngine.UI.Image>().sprite = TitleStage3;break;
		case 4: GetComponent<UnityEngine.UI.Image>().sprite = TitleStage4;break;
		}
		GetComponent<Animator>().SetTrigger("OnPassive");
	}

	public void AnimationCallback(){
		GameObject.Destroy (gameObject);
	}
}
