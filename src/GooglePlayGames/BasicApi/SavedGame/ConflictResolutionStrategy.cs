using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi.SavedGame
{
	// Summary:
	//     Strategies to automatically resolve conflicts without user interaction. If none
	//     of the built-in strategies are sufficient, a custom resolver can be implemented.
	//     Custom resolvers must implement IConflictResolver and will be called when a conflict
	//     occurs which cannot be resolved using these strategies.
	public enum ConflictResolutionStrategy
	{
		// Summary:
		//     Resolves conflicts by taking the version of the save with the longest playtime.
		UseLongestPlaytime = 0,
		//
		// Summary:
		//     Resolves conflicts by taking the saved game as it existed when the open operation
		//     was first started.
		UseOriginal = 1,
		//
		// Summary:
		//     Resolves conflicts by keeping the save that could not be written due to a conflict.
		UseUnmerged = 2,
	}
}
