using UnityEngine;

/// <summary>
/// 各エフェクトがMotion終了時点で残っているかを判定し、
/// 削除するクラス
/// </summary> 
public class FloorEffectChecker : MonoBehaviour {

	ParticleSystem particle;
	// Use this for initialization
	void Start () {

		particle = particleSystem;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Removes the spawned effect once every particle has finished.
		if(!particle.IsAlive()){
			Destroy(gameObject);
		}
	}
}
