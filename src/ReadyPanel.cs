/*
 * Plays the ready countdown on the Ready child's Animator. When ReadyPanelReady forwards the end
 * of the countdown, it hides itself and resumes play: a normal start sets the scene to Play mode,
 * and a start after pause calls ToPlay and hides the pause panel.
 */
using UnityEngine;

public class ReadyPanel : MonoBehaviour {
	
	GameObject mPausePanel;
	GameObject mReady;
	BattleSceneController mBattleSceneController;

	// Use this for initialization
	void Start () {
		// GameObject.Find returns only active objects, so PausePanel has to be active when this
		// Start runs.
		mPausePanel = GameObject.Find("PausePanel");
		mReady = transform.FindChild("Ready").gameObject;
		mBattleSceneController = GameObject.Find("SceneController").GetComponent<BattleSceneController>();
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void OnReadyCount(){
		mReady.GetComponent<Animator>().SetTrigger("OnReadyGo");
	}

	public void OnReadyCountForPause(){
		mReady.GetComponent<Animator>().SetTrigger("OnReadyGoForPause");
	}

	public void OnCallBackReadyCount(){
		gameObject.SetActive(false);
		mBattleSceneController.ChangeMode(Mode.Play);
	}

	public void OnCallBackReadyCountForPause(){
		gameObject.SetActive(false);
		mBattleSceneController.ToPlay();
		mPausePanel.SetActive(false);
	}
}
