namespace GooglePlayGames.BasicApi.SavedGame
{
	// Summary:
	//     Interface to use for resolving conflicts in saved games. This interface is used
	//     to specify a saved game content to use when an automated resolution strategy cannot
	//     be applied.
	public interface IConflictResolver
	{
		// Summary:
		//     Choose the specified metadata as the result of a conflict resolution.
		//
		// Parameters:
		//   chosenMetadata:
		//     Chosen metadata. This must be either the ISavedGameMetadata.Original, the ISavedGameMetadata.Unmerged,
		//     or a new ISavedGameMetadata with cover image and description specified.
		void ChooseMetadata (ISavedGameMetadata chosenMetadata);
	}
}
