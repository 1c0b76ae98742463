/*
 * Chooses whether leaderboard results begin at the top scores or around the player.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The start of a leaderboard.
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }
}
