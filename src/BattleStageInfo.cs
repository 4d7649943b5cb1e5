/*
 * Sets this object's IconImage and NameImage children to the icon and name sprites for a stage id
 * from 1 to 4, as chosen by SetStageInfo.
 */
using UnityEngine;

public class BattleStageInfo : MonoBehaviour {

	/// <summary>
	/// These sprites are serialized fields set per stage, numbered 1–4 to match the ids
	/// SetStageInfo accepts.
	/// </summary>
	public Sprite StageIcon1;
	public Sprite StageIcon2;
	public Sprite StageIcon3;
	public Sprite StageIcon4;

	public Sprite StageName1;
	public Sprite StageName2;
	public Sprite StageName3;
	public Sprite StageName4;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetStageInfo(int id)
	{
		// An id outside 1–4 matches no case and leaves both images as they were.
		switch(id)
		{
		case 1: 
			gameObject.transform.FindChild("IconImage").GetComponent<UnityEngine.UI.Image>().sprite = StageIcon1;
			gameObject.transform.FindChild("NameImage").GetComponent<UnityEngine.UI.Image>().sprite = StageName1;
			break;
		case 2:
			gameObject.transform.FindChild("IconImage").GetComponent<UnityEngine.UI.Image>().sprite = StageIcon2;
			gameObject.transform.FindChild("NameImage").GetComponent<UnityEngine.UI.Image>().sprite = StageName2;
			break;
		case 3:
			gameObject.transform.FindChild("IconImage").GetComponent<UnityEngine.UI.Image>().sprite = StageIcon3;
			gameObject.transform.FindChild("NameImage").GetComponent<UnityEngine.UI.Image>().sprite = StageName3;
			break;
		case 4:
			gameObject.transform.FindChild("IconImage").GetComponent<UnityEngine.UI.Image>().sprite = StageIcon4;
			gameObject.transform.FindChild("NameImage").GetComponent<UnityEngine.UI.Image>().sprite = StageName4;
			break;
		}
	}
}
