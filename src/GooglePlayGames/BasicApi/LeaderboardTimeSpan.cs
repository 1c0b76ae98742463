namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The time span that a leaderboard covers
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Scores for today
        /// </summary>
        Daily = 1,
        /// <summary>
        /// Scores for this week
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// All time scores
        /// </summary>
        AllTime = 3
    }
}
