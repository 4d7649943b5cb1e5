/*
 * Carries the mode the top scene opens in, which defaults to Top.
 */
using UnityEngine;

public class TopSceneParam {
	public TopSceneController.TopSceneMode mMode = TopSceneController.TopSceneMode.Top;
}
