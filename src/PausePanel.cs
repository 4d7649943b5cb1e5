using UnityEngine;

public class PausePanel : MonoBehaviour {

	private GameObject mPause;
	private GameObject mReadyPanel;

	// Use this for initialization
	void Start () {
		mPause = transform.FindChild("Pause").gameObject;
		// GameObject.Find skips inactive objects, so ReadyPanel must be active when this Start
		// runs.
		mReadyPanel = GameObject.Find("ReadyPanel");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPause(){
		// Shows the pause UI by moving it to the panel centre rather than by activating it.
		mPause.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Resuming runs the ready countdown first; the game resumes only from its callback.
	/// </summary>
	public void OnStart(){
		mReadyPanel.SetActive(true);
		mReadyPanel.GetComponent<ReadyPanel>().OnReadyCountForPause();
	}
}
