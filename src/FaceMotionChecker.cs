/*
 * Lets the face object reset the FaceAnimController on the body whose tag matches its own:
 * PlayerFace maps to Player and NPCFace maps to NPC.
 */
using UnityEngine;

/// <summary>
/// 表情用、モーションインスペクタで使う
/// </summary>
public class FaceMotionChecker : MonoBehaviour {

	FaceAnimController face;

	// Use this for initialization
	void Start () {

		if(gameObject.tag == "PlayerFace"){

			face = GameObject.FindWithTag ("Player").GetComponent<FaceAnimController>();
		}
		else if(gameObject.tag == "NPCFace"){

			face = GameObject.FindWithTag ("NPC").GetComponent<FaceAnimController>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Unlike FaceAnimController.EndBlink, this resets without checking isBlink, so every call
	/// draws a new interval and a type of 1 or 2.
	/// </summary>
	public void EndBlink()
	{
		face.faceAnimator.SetInteger("eyeState", 0);
		face.isBlink = false;
		face.blinkTimer = Random.Range(face.BLINK_MINTIME, face.BLINK_MAXTIME);
		face.blinkType = Random.Range(1,3);
	}

	public void EndWink()
	{
		face.faceAnimator.SetInteger("eyeState", 0);
		face.isBlink = false;
		face.blinkTimer = Random.Range(face.BLINK_MINTIME, face.BLINK_MAXTIME);
		face.blinkType = Random.Range(1,3);
	}

	public void EndMouth(){
		
		face.SendMessage("EndMouth");
	}
}
