using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component adds no per-frame work.
/// </summary>
public class ParticleSortingLayer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
			
	}
}
