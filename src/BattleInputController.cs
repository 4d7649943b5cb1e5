/*
 * While the music plays, every touch that begins in the lower four fifths of the screen plays the
 * tap sound and spawns a joystick widget under the touch panel, initialized from that touch.
 */
using UnityEngine;

public class BattleInputController : MonoBehaviour {

	BattleMusicController mMusicController;
	private GameObject mJoyStickPrefab;
	private GameObject mTouchPanel;
	private GameObject mPauseButton;

	void Awake()
	{
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start () {
		mMusicController = GameObject.Find("MusicController").GetComponent<BattleMusicController>();
		mTouchPanel = GameObject.Find("TouchPanel");
		mJoyStickPrefab = (GameObject)Resources.Load("Prefabs/GuiBeat/GuiBeatJoyStick");
		mPauseButton = GameObject.Find("PauseButton");
	}

	// Update is called once per frame
	void Update () {
		if(mMusicController.IsPlaying()){
			var touches = Input.touches;
			foreach (var touch in touches){
				if (touch.phase==TouchPhase.Began)
				{
					// Integer arithmetic with Unity's bottom-origin touch coordinates; on a
					// 1920-pixel-high screen the cutoff is 1536, so touches in the top fifth are
					// ignored.
					float HEIGHT = Screen.height*4/5;
					if(touch.position.y < HEIGHT){
						// SE再生
						Singleton<SoundPlayer>.instance.playSE(SoundPlayer.SeName.InputTap);
						
						GameObject actionInput = Instantiate(mJoyStickPrefab) as GameObject;
						actionInput.transform.SetParent(mTouchPanel.transform);
						// Each new touch gets its own widget, so several simultaneous touches
						// spawn several joysticks.
						actionInput.GetComponent<GuiBeatJoyStick>().Initialize(touch);
					}

				}
			}
		}
	}
}
