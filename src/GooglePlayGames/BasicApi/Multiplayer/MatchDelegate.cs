using System;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	// Summary:
	//     Delegate for when a real-time or turn-based match has initialized and is ready
	//     to use.
	//
	// Parameters:
	//   match:
	//     Match found.  May be null (if shouldAutoLaunch is true, it means you shouldn't
	//     do anything and wait for OnMatchReady to be called).
	//
	//   shouldAutoLaunch:
	//     If true, the game should start the match automatically without displaying any
	//     game lobby UI.
	public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);
}
