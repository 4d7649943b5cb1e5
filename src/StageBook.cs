using UnityEngine;

public class StageBook : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sound hooks called by name from the book animation.
	/// </summary>
	public void OnOpenBook(){
		Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.BookOpen);
	}

	public void OnDropBook(){
		Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.BookDrop);
	}

	public void OnSpinBook(){
		Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.BookSpin);
	}
}
