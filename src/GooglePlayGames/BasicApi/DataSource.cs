namespace GooglePlayGames.BasicApi {
	/// <summary>
	/// Indicates which data source we are getting data from
	/// </summary>
	public enum DataSource {
		/// <summary>
		/// Allow getting data from both cache and network
		/// </summary>
		ReadCacheOrNetwork,
		/// <summary>
		/// Get data only from network. Operation will fail if network is not available
		/// </summary>
		ReadNetworkOnly
	}
}
