/*
 * Outcome of the saved-game picker. Positive values mean a game was chosen or the user closed the
 * picker; negative values are failures.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Status regarding an operation to select a saved game via the standard UI.
    /// </summary>
    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2,
        InternalError = -1,
        TimeoutError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }
}
