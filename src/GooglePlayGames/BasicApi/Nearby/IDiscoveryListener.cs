namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface for receiving notifications of endpoints joining or leaving the network.
    /// </summary>
    /// <remarks>
    /// See more documentation at <a href="https://github.com/playgameservices/play-games-plugin-for-unity/blob/master/docs/multiplayer-for-unity.md#idiscoverylistener-interface">the documentation</a>.
    /// </remarks>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when a remote endpoint is discovered and is ready to receive connection requests.
        /// </summary>
        /// <remarks>
        /// See more documentation at <a href="https://github.com/playgameservices/play-games-plugin-for-unity/blob/master/docs/multiplayer-for-unity.md#onendpointfound-method">the documentation</a>.
        /// </remarks>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when a remote endpoint is no longer available for connecting, either due
        /// to connectivity issues or because the endpoint has stopped advertising.
        /// </summary>
        /// <remarks>
        /// See more documentation at <a href="https://github.com/playgameservices/play-games-plugin-for-unity/blob/master/docs/multiplayer-for-unity.md#onendpointlost-method">the documentation</a>.
        /// </remarks>
        void OnEndpointLost(string lostEndpointId);
    }
}
