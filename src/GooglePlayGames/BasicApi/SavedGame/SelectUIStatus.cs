using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi.SavedGame
{
	// Summary:
	//     Result associated with a show saved games user interface request.
	public enum SelectUIStatus
	{
		// Summary:
		//     Success.
		SavedGameSelected = 1,
		//
		// Summary:
		//     The user closed the saved games user interface.
		UserClosedUI = 2,
		//
		// Summary:
		//     Internal error.
		InternalError = -1,
		//
		// Summary:
		//     Time out.
		TimeoutError = -2,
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
