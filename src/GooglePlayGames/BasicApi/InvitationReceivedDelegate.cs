using System;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
	/// <summary>
	/// Delegate invoked when an Invitation is received.
	/// </summary>
	/// <param name="shouldAutoAccept"><c>true</c> if the invitation is for a game for which invitations
	/// should be automatically accepted.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
