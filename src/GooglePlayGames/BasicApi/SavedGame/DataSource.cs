namespace GooglePlayGames.BasicApi.SavedGame
{
	// Summary:
	//     The source of data when opening a saved game.
	public enum DataSource
	{
		// Summary:
		//     Read from cache if the cache is newer than the server, otherwise read from
		//     network.
		ReadCacheOrNetwork = 0,
		//
		// Summary:
		//     Read from the server only.
		ReadNetworkOnly = 1,
	}
}
