namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents an enumeration indicating what type of proxy to use on outgoing calls.
	/// </summary>
	public enum ProxyUsage
	{
		/// <summary>
		/// The proxies specified by the user's Internet Explorer settings are used, and in the same fashion.
		/// </summary>
		IEProxy,

		/// <summary>
		/// A <see cref="WebClient">WebClient</see> will be created without any proxy settings attached.
		/// </summary>
		NoProxy,

		/// <summary>
		/// Custom proxy configuration.
		/// </summary>
		CustomProxy
	}
}
