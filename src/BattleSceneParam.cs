/*
 * Carries a battle's chosen stage and difficulty, both defaulting to 1.
 */
using UnityEngine;

public class BattleSceneParam {

	public int mStage = 1;
	public int mDifficulty = 1;

	public string GetBGMFileName () {
		// Builds a path from the stage number: stage 3 gives Sounds/BGM/stage3.
		return "Sounds/BGM/stage" + mStage;
	}
}
