/*
 * Automatic rule for saved-game conflicts: keep the longest playtime, the original or the unmerged
 * version.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged
    }
}
