/*
 * Turns one finger's touch into one player action. Initialize binds a finger id and start point.
 * Update then follows that finger each frame and moves the TapPoint child to it. Dragging beyond
 * mFlickLength gives one of four directions, lifting gives Tap, and a cancel gives nothing.
 * TouchEnded stops further input and passes the action to BattleSceneController.DoAction. It then
 * sets the effect sprite and fires the effect animation, and the object lives until
 * OnEffectCallBack destroys it.
 */
using UnityEngine;

public class GuiBeatJoyStick : MonoBehaviour {
	public Sprite SpriteUp;
	public Sprite SpriteDown;
	public Sprite SpriteLeft;
	public Sprite SpriteRight;
	public Sprite SpriteTap;

	/// <summary>
	/// Stays -1 until Initialize stores the tracked finger's id.
	/// </summary>
	private int mFingerId = -1;
	private Vector2 mStartPosition;
	private float mFlickLength = 40.0f;
	BattleSceneController mSceneController;

	private GameObject mTapPoint;
	private GameObject mActionEffect;

	private bool mIsAvailable = true;

	// Use this for initialization
	private void Awake () {
		// This is an engine-wide setting, so it applies to the whole application, not only to this
		// control.
		Application.targetFrameRate = 60;
	}
	private void Start () {
		mSceneController = GameObject.Find("SceneController").GetComponent<BattleSceneController>();
		mTapPoint = gameObject.transform.FindChild("TapPoint").gameObject;
		mActionEffect = gameObject.transform.FindChild("ActionEffect").gameObject;
		var outer = gameObject.transform.FindChild("Outer").FindChild("Image").GetComponent<RectTransform>();
		var center = gameObject.transform.FindChild("TapPoint").FindChild("Image").GetComponent<RectTransform>();
		// The flick radius is half the Outer image's width: a 160-wide image gives 80, which
		// replaces the 40 default.
		mFlickLength = outer.sizeDelta.x / 2;
	}
	
	// Update is called once per frame
	void Update () {
		// TouchEnded clears this flag, so once an action has fired, later touches are ignored
		// while the effect plays.
		if(!mIsAvailable) {
			return;
		}
		Touch[] touches = Input.touches;
		foreach(Touch touch in touches) {
			// Only the bound finger is processed; the break below skips the remaining touches.
			if(touch.fingerId == mFingerId) {
				// 位置移動
				mTapPoint.transform.position = touch.position;

				switch(touch.phase) {
				case TouchPhase.Began:
				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					// Nothing fires until the finger passes the radius; a flick then fires while
					// the finger is still down.
					CheckUserMovedAction(touch);
					break;
				case TouchPhase.Canceled:
					// A cancelled touch sends no action and destroys the control.
					TouchEnded(PlayerAction.None);
					break;
				case TouchPhase.Ended:
					// This is reached only when no flick fired first, because a flick disables
					// input. Lifting within the radius therefore counts as a tap.
					CheckUserEndAction();
					break;
				}
				break;
			}
		}
	}

	// 初期化
	public void Initialize(Touch touch) {
		mStartPosition = touch.position;
		gameObject.transform.position = mStartPosition;
		gameObject.transform.localScale = Vector3.one;
		mFingerId = touch.fingerId;
	}

	/// <summary>
	/// ユーザーの移動を見て
	/// アクションを判定
	/// </summary>
	/// <param name="touch">Touch.</param>
	private void CheckUserMovedAction(Touch touch) {
		// 距離を取る
		var dir = (Vector3)touch.position - (Vector3)mStartPosition;
		// A strict comparison means a drag of exactly mFlickLength is not yet a flick.
		if(dir.magnitude > mFlickLength) {
			var action = CheckUserFlickAction(touch);
			TouchEnded(action);
		}
	}

	private void CheckUserEndAction() {
		var action = PlayerAction.Tap;
		TouchEnded(action);
	}

	private void TouchEnded(PlayerAction action) {
		mIsAvailable = false;
		if(action == PlayerAction.None) {
			// なにもせず終了
			Destroy(gameObject);
		} else {
			mSceneController.DoAction(action);
			SetEffectImageSource (action);
			GetComponent<Animator>().SetTrigger("OnActionEffect");
		}
	}

	private PlayerAction CheckUserFlickAction(Touch touch) {
		var dir = (Vector3)touch.position - (Vector3)mStartPosition;
		// Atan2 gives -180..180 degrees. Exactly 45 and 135 count as Up, -45 and -135 as Down, and
		// anything wider, including 180, is Left. For example, dir (30,60) gives about 63.4, which
		// is Up.
		var theta = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

		// 右
		if(theta < 45.0f && theta > -45.0f) {
			return PlayerAction.Right;
		// 上
		}else if(theta <= 135.0f && theta >= 45.0f) {
			return PlayerAction.Up;
		// 下
		}else if(theta <= -45.0f && theta >= -135.0f) {
			return PlayerAction.Down;
		// 左
		}else {
			return PlayerAction.Left;
		}
	}

	public void SetEffectImageSource(PlayerAction action) {
		var image = mActionEffect.transform.FindChild("Image").transform.GetComponent<UnityEngine.UI.Image>();
		switch(action) { 
		case PlayerAction.Down: 
			image.sprite = SpriteDown;
			break;
		case PlayerAction.Up: 
			image.sprite = SpriteUp;
			break;
		case PlayerAction.Left: 
			image.sprite = SpriteLeft;
			break; 
		case PlayerAction.Right:
			image.sprite = SpriteRight;
			break;
		case PlayerAction.Tap: 
			image.sprite = SpriteTap;
			break; 
		// Any action without a sprite, such as None, destroys the control.
		default:
			Destroy(gameObject);
			break;
		}
	}

	/// <summary>
	/// The action path in TouchEnded leaves the object alive, so cleanup after an effect happens
	/// only here.
	/// </summary>
	public void OnEffectCallBack() {
		Destroy(gameObject);
	}

}
