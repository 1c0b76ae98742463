using System;

namespace GooglePlayGames.BasicApi.Multiplayer {
	/// <summary>
	/// Delegate run when a TurnBasedMatch is received from a notification.
	/// </summary>
	/// <param name="match">Match.</param>
	/// <param name="shouldAutoLaunch">If <c>true</c> should auto launch.</param>
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
