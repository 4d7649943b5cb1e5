/*
 * Hands parameters from one scene to the next. The static loaders store a parameter object on the
 * shared instance and then load the level, so the new scene reads it through the properties. The
 * first Awake takes the singleton slot and keeps its object across level loads. Until that Awake
 * runs, getInstance returns null and both loaders would fail on it.
 */
using UnityEngine;

public class GlobalObject: MonoBehaviour {

	static GlobalObject sharedInstance = null;

	public GlobalObject () {}

	public static GlobalObject getInstance ()
	{
		return sharedInstance;
	}

	public BattleSceneParam BattleSceneParam {
		get { 
			return mBattleSceneParam; 
		} 
	}

	public TopSceneParam TopSceneParam {
		get { 
			return mTopSceneParam; 
		} 
	}
	
	TopSceneParam mTopSceneParam = new TopSceneParam();
	BattleSceneParam mBattleSceneParam = new BattleSceneParam();
	

	public static void LoadLevelWithBattleSceneParam (string levelName, BattleSceneParam param) {
		GlobalObject.getInstance().mBattleSceneParam = param;
		Application.LoadLevel(levelName);
	}

	public static void LoadLevelWithTopSceneParam (TopSceneParam param) {
		GlobalObject.getInstance().mTopSceneParam = param;
		Application.LoadLevel("TopScene");
	}

	public void Awake () {
		// Later instances leave the slot unchanged and are not kept, so they go away with their
		// own scene.
		if (sharedInstance == null) {
			sharedInstance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	
}
