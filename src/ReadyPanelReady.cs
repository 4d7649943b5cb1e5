/*
 * Each callback moves this object to local x 5000, then passes the matching end-of-countdown call
 * to the ReadyPanel found by name.
 */
using UnityEngine;

public class ReadyPanelReady : MonoBehaviour {

	ReadyPanel mReady;

	// Use this for initialization
	void Start () {
		mReady = GameObject.Find("ReadyPanel").GetComponent<ReadyPanel>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnCallBackReadyCount(){
		transform.localPosition = new Vector3(5000.0f,0.0f,0.0f);
		mReady.OnCallBackReadyCount();
	}

	public void OnCallBackReadyCountForPause(){
		transform.localPosition = new Vector3(5000.0f,0.0f,0.0f);
		mReady.OnCallBackReadyCountForPause();
	}
}
