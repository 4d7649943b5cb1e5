/*
 * Shows or hides this panel by moving it: when active it sits at the local origin, and when
 * passive it is parked 5000 units to the right. OnPassive only fires an Animator trigger; the
 * panel moves away once OnPassiveCallback runs.
 */
using UnityEngine;

public class TopPanel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnActiveNoAnimation()
    {
        transform.localPosition = Vector3.zero;
    }

    public void OnPassiveNoAnimation()
    {
        transform.localPosition = new Vector3(5000.0f, 0.0f, 0.0f);
    }

    public void OnActive()
    {
        transform.localPosition = Vector3.zero;
        GetComponent<Animator>().SetTrigger("OnActive");
    }

    public void OnPassive()
    {
        GetComponent<Animator>().SetTrigger("OnPassive");
    }

    public void OnPassiveCallback()
    {
        transform.localPosition = new Vector3(5000.0f, 0.0f, 0.0f);
    }
}
