/*
 * Forwards end-of-motion calls by method name, using SendMessage, to the
 * BattleSceneMotionController on the object named MotionController. Start must run first, because
 * both senders use the reference it finds.
 */
using UnityEngine;

public class MotionChecker : MonoBehaviour {

	private BattleSceneMotionController mController;

	// Use this for initialization
	void Start () {
		mController = GameObject.Find ("MotionController").GetComponent<BattleSceneMotionController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void EndPlayerM () {
		mController.SendMessage ("EndStartMotion");
	}

	public void EndNPCM () {
		mController.SendMessage ("EndNPCStartMotion");
	}


	public void ResetRotate () {
		// Sets a fixed facing of 180 degrees about the vertical axis, replacing any earlier
		// rotation.
		transform.rotation = Quaternion.Euler (0f, 180f, 0f);
	}
}
