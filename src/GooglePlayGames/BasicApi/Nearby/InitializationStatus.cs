namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// The initialization status for the <c>NearbyConnectionClientFactory</c>.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>Successful initialization of the nearby client.</summary>
        Success,

        /// <summary>Play Games Services needs to be updated to enable nearby support.</summary>
        VersionUpdateRequired,

        /// <summary>The client is unable to be initialized.</summary>
        InternalError
    }
}
