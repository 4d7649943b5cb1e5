using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi.SavedGame
{
	// Summary:
	//     Result associated with a request to commit or open a saved game.
	public enum SavedGameRequestStatus
	{
		// Summary:
		//     Success.
		Success = 1,
		//
		// Summary:
		//     Time out.
		TimeoutError = -1,
		//
		// Summary:
		//     Internal error.
		InternalError = -2,
		//
		// Summary:
		//     Authentication error. The user is not signed in.
		AuthenticationError = -3,
		//
		// Summary:
		//     Bad input to the API.
		BadInputError = -4,
	}
}
