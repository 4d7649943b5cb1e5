/*
 * Drives a character's eye and mouth states on a face Animator through its eyeState integer.
 * Update counts blinkTimer down and, once it reaches 0, keeps writing the state for blinkType
 * while no action is playing. EndBlink or EndWink then return the face to state 0 and draw the
 * next interval and type. The wink, mouth and failure methods set the Animator directly.
 */
using UnityEngine;

/// <summary>
/// まばたき開始時、「isBlink」をtrueにする
/// blinkTypeに以下の表情コードを入れる
/// blinkType = 0	;ノーマル
/// blinkTyoe = 1	;目を閉じる
/// blinkType = 2	;笑顔（リズムぴったり）
/// </summary>
public class FaceAnimController : MonoBehaviour {

	public bool isBlink = false;								//まばたき開始確認用フラグ
	public float blinkTimer;									//次回まばたきカウンター（この値が0以下でまばたき開始）
	public Animator faceAnimator;								//表情Animator取得用
	BattleSceneMotionController mMotionController = null;		//アクション取得用

	public int blinkType = 1;									//0-2	;表情コード
	public float BLINK_MINTIME = 0.1f;							//最短まばたきインターバル
	public float BLINK_MAXTIME = 4f;							//最長まばたきインターバル

	// Use this for initialization
	void Start () {
		blinkTimer = BLINK_MAXTIME;
		// The face Animator and motion controller are found only for objects tagged Player or NPC,
		// and each one uses its own face tag.
		if ( gameObject.tag == "Player" )
		{
			faceAnimator = GameObject.FindWithTag("PlayerFace").GetComponent<Animator>();
			mMotionController = GameObject.Find("MotionController").GetComponent<BattleSceneMotionController>();
		}
		else if ( gameObject.tag == "NPC")
		{
			faceAnimator = GameObject.FindWithTag("NPCFace").GetComponent<Animator>();
			mMotionController = GameObject.Find("MotionController").GetComponent<BattleSceneMotionController>();
		}
	}

	void Update()
	{
		blinkTimer -= Time.deltaTime;

		if ( blinkTimer <= 0)
		{
			isBlink = true;
		}

		// While an action is playing the blink waits, and because isBlink stays set it starts as
		// soon as the action ends. Types 0, 3 and 4 write nothing here, so a wink's state is left
		// alone until the wink ends.
		if (isBlink && !mMotionController.IsAction())
		{
			switch ( blinkType )
			{
				case 1:	//目を閉じてるコード
					faceAnimator.SetInteger("eyeState", 1);
					break;

				case 2:	//笑ってる目
					faceAnimator.SetInteger("eyeState", 2);
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// ウィンクの開始（左目）
	/// </summary>
	public void StartWink_L(){

		isBlink = true;
		blinkType = 3;
		faceAnimator.SetInteger("eyeState", 3);
	}

	/// <summary>
	/// ウィンクの開始（右目）
	/// </summary>
	public void StartWink_R(){

		isBlink = true;
		blinkType = 4;
		faceAnimator.SetInteger("eyeState", 4);
	}

	/// <summary>
	///口を真一文字に結んだ状態に変更するコード
	/// </summary>
	public void MouthAct(){

		faceAnimator.SetInteger("eyeState", 5);
	}

	/// <summary>
	/// (失敗判定時に目を覆うコード)
	/// </summary>
	public void FaildFace(){

		isBlink = true;
		faceAnimator.SetTrigger("Faild");
	}

	/// <summary>
	/// 次のまばたきインターバルを作成し、表情を通常に戻す
	/// </summary>
	public void EndBlink()
	{
		if (isBlink)
		{
			if(gameObject.tag == "NPC"){
				Debug.Log("NPCWink終了");
			}
			blinkType = 0;
			faceAnimator.SetInteger("eyeState", 0);
			isBlink = false;
			blinkTimer = Random.Range(BLINK_MINTIME, BLINK_MAXTIME);
			// Random.Range with int arguments excludes the upper bound, so the next type is 1
			// (eyes closed) or 2 (smile), never 0.
			blinkType = Random.Range(1,3);
		}
		else
			return;
	}

	/// <summary>
	/// 次のウィンクインターバルを作成し、表情を通常に戻す
	/// </summary>
	public void EndWink()
	{
		if (isBlink)
		{
			blinkType = 0;
			faceAnimator.SetInteger("eyeState", 0);
			isBlink = false;
			blinkTimer = Random.Range(BLINK_MINTIME, BLINK_MAXTIME);
			blinkType = Random.Range(1,3);
		}
		else
			return;
	}

	/// <summary>
	/// 口を元に戻すコード
	/// </summary>
	public void EndMouth(){

		faceAnimator.SetInteger("eyeState", 0);
	}
}
