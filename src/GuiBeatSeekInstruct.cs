/*
 * Drives one beat icon that slides from a start to an end position as the music nears its beat
 * time. Start reads BattleSceneParam.mStage from GlobalObject, creating that object if it is
 * absent. Initialize stores the positions, beat action and lead time, sets the sprite and fires
 * the OnActive animation. The owner calls UpdateObject with the music time each frame until it
 * returns false. At that point the icon has snapped to the end and fired OnPassive.
 * OnPassiveCallBack then sets Remove, and the next Update destroys the object.
 */
using UnityEngine;

public class GuiBeatSeekInstruct : MonoBehaviour {
	// モード
	public enum Mode {
		Active, // 表示中
		Wait, // 待機
		Move, // 移動中
		Finish, // 到達中
		Remove // 除去中
	};

	// 移動モード
	public enum MoveMode {
		Normal, // 通常移動
		Question, // はてな移動
		Rotateion, // 回転移動
		Fake,
	}

	// イメージ
	public Sprite SpriteUp;
	public Sprite SpriteDown;
	public Sprite SpriteLeft;
	public Sprite SpriteRight;
	public Sprite SpriteTap;
	public Sprite SpriteQuestion;

	// モード
	private Mode mMode = Mode.Finish;
	private MoveMode mMoveMode = MoveMode.Normal;
	private int mDifficulty = 1; // 難易度

	// 座標軸
	private Vector3 mStartPosition;
	private Vector3 mEndPosition;

	private OnBeatAction mBeatAction;
	private float mActionStartTime;

	private bool mIsFakeJudge;

	// Use this for initialization
	void Start () {
		var globalObj = GameObject.Find ("GlobalObject");
		// Creates the object on demand so GetComponent below finds a GlobalObject.
		if(globalObj == null) {
			globalObj = new GameObject ();
			globalObj.name = "GlobalObject";
			globalObj.AddComponent<GlobalObject> ();
		}

		var global = globalObj.GetComponent<GlobalObject> ();
		mDifficulty = global.BattleSceneParam.mStage;
	}

	// 外部化
	public void Initialize(Vector3 startPosition, Vector3 endPosition, OnBeatAction beatAction, float actionStartTime) {
		mStartPosition = startPosition;
		mEndPosition = endPosition;
		mBeatAction = beatAction;
		mActionStartTime = actionStartTime;

		SetImageSource (mBeatAction.mPlayerAction);
		gameObject.transform.localPosition = mStartPosition;

		OnActive ();
	}	

	// Update is called once per frame
	void Update () {
		if (mMode == Mode.Remove) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Updates the object.
	/// </summary>
	/// <returns><c>true</c>, if object was updated, <c>false</c> otherwise.</returns>
	/// <param name="musicTime">Music time.</param>
	public bool UpdateObject(float musicTime) {
		// 移動
		var d = mBeatAction.mBeatTiming - musicTime;
		// d is the time left until the beat; once it is negative, the beat has passed.
		if (d < 0.0f) {
			// 目標にたどり着いた時
			mMode = Mode.Finish;
			gameObject.transform.localPosition = mEndPosition;
			// A rotating icon is set back upright on arrival.
			if(mMoveMode == MoveMode.Rotateion) {
				gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
			}

			// Question icons show their real direction only on arrival.
			if (mMoveMode == MoveMode.Question) {
				SetImageSource (mBeatAction.mPlayerAction);
			}

			mMode = Mode.Finish;
			OnPassive ();
			// False tells the caller to stop updating this icon.
			return false; // このスクリプトは終了
		} else {
			// Earlier than the lead time, the icon stays at its start position. If
			// mActionStartTime is 0, this branch is never entered, so the division below cannot
			// divide by zero.
			if (d < mActionStartTime) {
				// 矢印を始めて表示する
				if (mMode != Mode.Move) {
					if (mBeatAction.mPlayerDifficultyAction == PlayerDifficultyAction.Question) {
						mMoveMode = MoveMode.Question;
						SetImageSource (PlayerAction.Question);
					}else if(mBeatAction.mPlayerDifficultyAction == PlayerDifficultyAction.Rotation) {
						mMoveMode = MoveMode.Rotateion;
					}
				}
				mMode = Mode.Move;

				// 0-1の値を取り出して
				float rate = d / mActionStartTime;
				float dx = (mStartPosition.x - mEndPosition.x) * rate;
				float dy = (mStartPosition.y - mEndPosition.y) * rate;

				// 移動
				var moveValue = mEndPosition;
				moveValue.x += dx;
				moveValue.y += dy;
				gameObject.transform.localPosition = moveValue;

				if(mMoveMode == MoveMode.Rotateion) {
					// The icon spins one full turn during the approach and ends at 0 degrees.
					var angle = 360.0f * rate;
					gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
				}
			}
		}
		return true; // 一回の移動処理終了
	}

	// アクションイメージの切り替え
	public void SetImageSource(PlayerAction action) {
		var image = gameObject.transform.FindChild("Image").transform.GetComponent<UnityEngine.UI.Image>();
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
		case PlayerAction.Question: 
			image.sprite = SpriteQuestion;
			break; 
		// None destroys the icon; a value with no case leaves the sprite unchanged.
		case PlayerAction.None:
			Destroy(gameObject);
			break;
		}
	}

    public void OnActiveCallBack()
    {
		// Only Active moves to Wait, so an icon that has already started moving keeps Move.
		if (mMode == Mode.Active) {
			mMode = Mode.Wait;
		}
    }

    public void OnPassiveCallBack()
    {
		// Update sees Remove on the next frame and destroys the object.
		mMode = Mode.Remove;
    }

	public void OnActive() {
		mMode = Mode.Active;
		GetComponent<Animator> ().SetTrigger ("OnActive");

	}

	public void OnPassive() {
		gameObject.GetComponent<Animator> ().SetTrigger ("OnPassive");
	}
}
