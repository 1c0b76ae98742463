namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener for receiving messages from remote endpoints.
    /// </summary>
    /// <remarks>
    /// See more documentation at <a href="https://github.com/playgameservices/play-games-plugin-for-unity/blob/master/docs/multiplayer-for-unity.md#imessagelistener-interface">the documentation</a>.
    /// </remarks>
    public interface IMessageListener
    {
        /// <summary>
        /// Callback when a message is received from a remote endpoint.
        /// </summary>
        /// <remarks>
        /// See more documentation at <a href="https://github.com/playgameservices/play-games-plugin-for-unity/blob/master/docs/multiplayer-for-unity.md#onmessagereceived-method">the documentation</a>.
        /// </remarks>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Callback when a remote endpoint has disconnected.
        /// </summary>
        /// <remarks>
        /// See more documentation at <a href="https://github.com/playgameservices/play-games-plugin-for-unity/blob/master/docs/multiplayer-for-unity.md#onremoteendpointdisconnected-method">the documentation</a>.
        /// </remarks>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
