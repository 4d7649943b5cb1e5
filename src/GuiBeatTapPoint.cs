using UnityEngine;

/// <summary>
/// Plays a tap pulse animation on demand.
/// </summary>
public class GuiBeatTapPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// タップされた時の処理
	public void OnTap() {
		GetComponent<Animator>().SetTrigger("OnTap");
	}
}
