/*
 * Shows a judged rank by firing the matching Animator trigger on this object.
 */
using UnityEngine;

public class GuiBeatSeekRank : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnActive(Rank rank) {
		// Only S, A, B and Miss have a trigger; any other value fires nothing.
		switch(rank) {
		case Rank.S:
			GetComponent<Animator>().SetTrigger("OnActiveS");
			break;
		case Rank.A:
			GetComponent<Animator>().SetTrigger("OnActiveA");
			break;
		case Rank.B:
			GetComponent<Animator>().SetTrigger("OnActiveB");
			break;
		case Rank.Miss:
			GetComponent<Animator>().SetTrigger("OnActiveMiss");
			break;
		}
	}
	
	public void OnActiveCallBack() {
	}
}
