using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi.SavedGame
{
	// Summary:
	//     Callback for resolving conflicts in saved games. This callback is invoked when
	//     a saved game cannot be committed due to a content conflict. Games must implement
	//     this callback, disambiguate between several versions of saved game content,
	//     and call IConflictResolver.ChooseMetadata with the chosen content to retry the
	//     open operation.
	//
	// Parameters:
	//   resolver:
	//     Interface to call to resolve this conflict.
	//
	//   original:
	//     The original version of the conflicted save.
	//
	//   originalData:
	//     The original saved data, if known. Data can only be included for the original
	//     if it <= 100kb in size.
	//
	//   unmerged:
	//     The new version of the save that could not be written due to a content conflict.
	//
	//   unmergedData:
	//     The new saved data, if known. Data can only be included for the unmerged version if it
	//     <= 100kb in size.
	public delegate void ConflictCallback (IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}
