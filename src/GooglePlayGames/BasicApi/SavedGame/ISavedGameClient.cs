using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Client for operatioins on cloud siaved games (snapshots). This client gives you access to cloud saved games.
    /// </summary>
    /// <remarks>
    /// There are three main ways to open a saved game:
    /// * using an auto-resolution policy via the <see cref="OpenWithAutomaticConflictResolution(string,DataSource,ConflictResolutionStrategy,Action{SavedGameRequestStatus,ISavedGameMetadata})"/>
    /// method
    /// * using a manual conflict callback via
    /// the <see cref="OpenWithManualConflictResolution(string,DataSource,bool,ConflictCallback,Action{SavedGameRequestStatus,ISavedGameMetadata})"/>
    /// * using the standard UI provided via the <see cref="ShowSelectSavedGameUI"/> method.
    /// 
    /// Each of these methods can create a new saved game, or return an existing saved game (metadata) that can be
    /// refreshed via the <see cref="ReadBinaryData"/> method.
    /// 
    /// Updates to saved games use eventual consistency. The system will determine the best time to sync the saved with
    /// the cloud. If there is a conflict between local changes and saved games on the cloud, then the appropriate conflict
    /// resolution will be invoked for the client.
    /// 
    /// Changes to the saved game metadata (what is shown in the standard UI) can be updated via the
    /// <see cref="CommitUpdate"/> method.
    /// </remarks>
    public interface ISavedGameClient
    {
        /// <summary>
        /// Opens the saved game specified by <c>filename</c>.
        ///
        /// If no matching saved game exists and we are
        /// able to access the cloud, a new saved game will be created.
        /// If no matching saved game exists and it is not possible to access the cloud,
        /// the operation will fail and the completedCallback will
        /// be notified with <c>SavedGameRequestStatus.TimeoutError</c>
        ///
        /// When saved games on the cloud are determined to be
        /// potentially divergent, the appropriate resolution strategy will be used to
        /// determine the final state.  The caller may specify a <c>ResolutionStrategy</c>
        /// to use if the data sources cannot be sure of the final state.</summary>
        /// <param name="filename">Filename (name) of the saved game.</param>
        /// <param name="source">Data source to access the saved game with.</param>
        /// <param name="resolutionStrategy">Resolution strategy to use in the event of a conflict</param>
        /// <param name="callback">Callback to invoke with a <c>SavedGameRequestStatus</c> and <c>ISavedGameMetadata</c>,
        /// indicating whether the open operation succeeded and the updated metadata.</param>
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Opens the saved game specified by <c>filename</c> and uses the <c>conflictCallback</c>
        /// to guide how any conflicts encountered are resolved. The completedCallback is
        /// invoked with whether the operation succeeded or failed (along with the
        /// metadata for the saved game).
        /// 
        /// If no matching saved game exists and we are
        /// able to access the cloud, a new saved game will be created.
        /// If no matching saved game exists and it is not possible to access the cloud,
        /// the operation will fail with a SavedGameRequestStatus of TimeoutError once the completedCallback method is invoked.
        ///
        /// When saved games on the cloud are determined to be
        /// potentially divergent, the conflictCallback will be invoked.  The caller
        /// must select the saved game and provide either their own resolution callback
        /// or a pre-set resolution strategy.
        /// </summary>
        /// <param name="filename">Filename (name) of the saved game.</param>
        /// <param name="source">Data source to access the saved game with.</param>
        /// <param name="prefetchDataOnConflict">Whether data for conflicting snapshots should be prefetched when a conflict callback is invoked.</param>
        /// <param name="conflictCallback">Callback to advertise out how a conflict should be resolved.</param>
        /// <param name="completedCallback">Callback invoked with a SavedGameRequestStatus and ISavedGameMetadata,
        /// indicating whether the open operation succeeded and the updated metadata.</param>
        void OpenWithManualConflictResolution(string filename, DataSource source,
            bool prefetchDataOnConflict,
            ConflictCallback conflictCallback,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        /// <summary>
        /// Read the binary data from a saved game's metadata.
        ///
        /// This method should only be used with metadata returned from a Open or Fetch method.
        /// </summary>
        /// <param name="metadata">Metadata for the saved game to read from. This should be obtained from either
        /// OpenWithManualConflictResolution, OpenWithAutomaticConflictResolution, ShowSavedGameSelectUI or Fetch methods.</param>
        /// <param name="completedCallback">Callback invoked with a SavedGameRequestStatus indicating whether the
        /// read operation succedd, and a byte[] containing the data (if any existed).</param>
        void ReadBinaryData(ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// Shows the saved game select UI.
        /// 
        /// The game developers can control if create or delete buttons are shown.
        /// </summary>
        /// <param name="uiTitle">This text than will be shown in the title of saved game select UI.</param>
        /// <param name="maxDisplayedSavedGames">Max number of saved games that should be displayed in the Saved
        /// game select UI.</param>
        /// <param name="showCreateSaveUI">Sets whether or not the create button is enabled.</param>
        /// <param name="showDeleteSaveUI">Sets whether or not the delete button is enabled.</param>
        /// <param name="callback">This is the callback that will be called when the user selects (or cancels)
        /// a saved game through the standard UI. In the case of failure, ISavedGameMetadata will be null.
        /// Otherwise it will return a valid saved game.</param>
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames,
            bool showCreateSaveUI,
            bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Commits changes to a snapshot's metadata and contents
        /// </summary>
        ///
        /// This will update the metadata in the cloud, as well as supply new contents if <c>updatedBinaryData</c> is not
        /// null.
        ///
        /// This method can be used with a null data field to only update the metadata.  It is an error to do so with
        /// a newly created saved game.
        ///
        /// Note that this method should only be used with metadata that has been opened and is currently active and
        /// returned from one of the Open or Fetch methods.
        /// <param name="metadata">Metadata for the saved game to update.  This should be obtained from either
        /// ShowSelectUIOperation, OpenWithManualConflictResolution, OpenWithAutomaticConflictResolution methods.</param>
        /// <param name="updateForMetadata">Updated metadata (only changes are used, what can be updated is in
        /// SavedGameMetadataUpdate.Builder).  If there are no changes, this can be null.  Changes that cannot be committed
        /// (update on a closed saved game) or properties that are invalid, the operation will fail for an invalid
        /// argument.</param>
        /// <param name="updatedBinaryData">Contents to update the saved game with.  If this is null, the contents are
        /// not changed.  It is an error to pass in null for a newly created saved game.</param>
        /// <param name="callback">Callback that will be called with whether the update was successful, and
        /// the result of commiting changes (new ISavedGameMetadata) upon success.</param>
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Fetches all saved games for the currently signed-in user.      
        /// </summary>
        /// <param name="source">Data source to get saved games with.</param>
        /// <param name="callback">Callback invoked with whether the fetch was successful, as well as the
        /// list of saved games.</param>
        void FetchAllSavedGames(DataSource source,
            Action<SavedGameRequestStatus,
            List<ISavedGameMetadata>> callback);

        /// <summary>
        /// Delete the given saved game.
        /// 
        /// <para>
        /// The underlying data for the saved
        /// game is not updated until CommitUpdate has been called with the saved
        /// game.  The updated metadata can be read immediately (and is what will be
        /// sent to the server when CommitUpdate is called).
        /// 
        /// This method can only be called on saved games that have already been opened. See <see cref="OpenWithAutomaticConflictResolution"/>,
        /// <see cref="OpenWithManualConflictResolution"/> and <see cref="ShowSelectSavedGameUI"/> for ways to open
        /// saved games.
        /// </para>
        /// </summary>
        /// <param name="metadata">Metadata for the saved game to delete</param>
        void Delete(ISavedGameMetadata metadata);
    }
}
