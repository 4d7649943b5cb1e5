/*
 * Builds a stage's music path: stage 2 gives Sounds/BGM/Stage2.
 */
using UnityEngine;

public class Util : MonoBehaviour {

	public Util () {}

	public static string GetMusicFilePath (int stageId) {
		return "Sounds/BGM/Stage" + stageId;
	}

}
