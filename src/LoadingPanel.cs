using UnityEngine;

/// <summary>
/// Loading panel.
/// </summary>
public class LoadingPanel : MonoBehaviour {
	/// <summary>
	/// Holds the stage chosen on the title screen until the battle starts.
	/// </summary>
	private int mStageId = 1;
	private int mStageDifficulty = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets the top parametar.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="difficulty">Difficulty.</param>
	public void SetTopParametar(int id, int difficulty) {
		mStageId = id;
		mStageDifficulty = difficulty;
	}
	
	/// <summary>
	/// Moves to battle.
	/// </summary>
	public void MoveToBattle() {
		// A GlobalObject is created when it is missing, so this can run from a scene that has
		// none.
		var globalObj = GameObject.Find ("GlobalObject");
		if(globalObj == null) {
			globalObj = new GameObject ();
			globalObj.name = "GlobalObject";
			globalObj.AddComponent<GlobalObject> ();
		}
		
		// バトルシーン用のデータを作成して送ります
		var param = new BattleSceneParam ();
		param.mDifficulty = mStageDifficulty;
		param.mStage = mStageId;
		// The stage id goes into mStage, which GuiBeatSeekInstruct reads as its difficulty.
		GlobalObject.LoadLevelWithBattleSceneParam ("BattleScene", param);
	}

	/// <summary>
	/// Moves to top.
	/// </summary>
	public void MoveToTop() {
		var globalObj = GameObject.Find ("GlobalObject");
		if(globalObj == null) {
			globalObj = new GameObject ();
			globalObj.name = "GlobalObject";
			globalObj.AddComponent<GlobalObject> ();
		}
		
		GlobalObject.LoadLevelWithTopSceneParam (new TopSceneParam () {
			mMode = TopSceneController.TopSceneMode.StageSelect
		});
	}

	/// <summary>
	/// ローディング終了スタート.
	/// </summary>
	public void OnLoadingEndStart() {
		// The panel is brought back on screen before the end animation plays.
		transform.localPosition =Vector3.zero;
		gameObject.GetComponent<Animator>().SetTrigger ("OnLoadingEnd");
	}

	/// <summary>
	/// 遷移が始まり完了したら位置をズラす.
	/// </summary>
	public void OnLoadingEndCallBack() {
		// Moving the panel far off screen at x 5000 hides it without deactivating it, so later
		// triggers still work.
		transform.localPosition = new Vector3 (5000.0f, 0.0f, 0.0f);
	}
}
