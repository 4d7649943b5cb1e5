using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
	// Summary:
	//     Interface for saved game metadata. This contains the non-binary information associated
	//     with a saved game.
	public interface ISavedGameMetadata
	{
		// Summary:
		//     Description of the saved game stored in Google Play games.
		string Description { get; }
		//
		// Summary:
		//     Name of the saved game. Name uniquely identifies the saved game within a particular
		//     user ID and Game ID. Name can be updated by committing the saved game with a
		//     new name.
		string Filename { get; }
		//
		// Summary:
		//     Indicates whether this metadata is open. Metadata for a saved game is open if
		//     the data for the save has been opened with OpenWithManualConflictResolution
		//     or OpenWithAutomaticConflictResolution. Only open saved games can be committed.
		bool IsOpen { get; }
		//
		// Summary:
		//     Timestamp when saved game metadata was last modified stored in Google Play games.
		System.DateTime LastModifiedTimestamp { get; }
		//
		// Summary:
		//     URL of the saved game's cover image stored in Google Play games.
		string CoverImageURL { get; }
		//
		// Summary:
		//     Time the player spent in this saved game stored in Google Play games.
		System.TimeSpan TotalTimePlayed { get; }

	}
}
