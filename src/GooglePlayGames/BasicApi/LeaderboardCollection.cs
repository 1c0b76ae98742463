namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The span for which this leaderboard is enabled
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public leaderboards are visible to everyone
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social leaderboards are only visible to players that have this player in
        /// their circles
        /// </summary>
        Social = 2
    }
}
