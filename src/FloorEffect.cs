/*
 * Loads the floor effect prefab once and spawns a copy at y -10 at start. It spawns another copy
 * wherever a collider tagged EffectPoint enters this trigger. The star objects start hidden;
 * OnStar shows them and OffStar destroys them instead of hiding them.
 */
using UnityEngine;

/// <summary>
/// 床と星のエフェクトを発生させるクラス
/// </summary>
public class FloorEffect : MonoBehaviour {

	/// <summary>
	/// 床エフェクトのプレハブ
	/// </summary>
	GameObject floorEff;

	/// <summary>
	/// スモークエフェクトのプレハブ
	/// </summary>
	GameObject smokeEff;

	/// <summary>
	/// 星エフェクトのプレハブ
	/// </summary>
	public GameObject[] starEff;

	// Use this for initialization
	void Start () {

		floorEff = Resources.Load("Effects/FloorEffect") as GameObject;
		Object.Instantiate (floorEff, new Vector3 (0.0f, -10.0f, 0.0f), Quaternion.Euler (90f, 0.0f, 0.0f));

		for(int i=0; i<starEff.Length;i++){
			starEff[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.tag == "EffectPoint")
		{
			Vector3 pos = coll.transform.position;
			// The copy keeps the point's x and z but is fixed at height 0.1, with the same 90° X
			// rotation as the first copy.
			pos.y = 0.1f;
			Object.Instantiate (floorEff, pos, Quaternion.Euler (90f, 0.0f, 0.0f));
		}
	}

	void OnSmoke()
	{
	}

	void OffSmoke()
	{
	}

	void OnStar()
	{
		for(int i=0; i<starEff.Length;i++){
			starEff[i].SetActive(true);
		}
	}

	void OffStar()
	{	
		for(int i=0; i<starEff.Length;i++){
			Destroy(starEff[i].gameObject);
		}
	}

	void SetEffPos()
	{
		Vector3 star_effPos = new Vector3 (0.0f, 0.0f, 0.0f);
		for (int i = 0; i < starEff.Length; i++) {
			starEff[i].transform.position = star_effPos;
		}
	}
}
