/*
 * Callback shape for a received invitation, with a flag saying whether to accept it automatically.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);
}
