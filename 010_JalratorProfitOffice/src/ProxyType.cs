namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents an enumeration of various proxy types.
	/// </summary>
    public enum ProxyType
    {
		/// <summary>
		/// The current user's Internet Explorer settings are used.
		/// </summary>
		IESettingsProxy = 0,

        /// <summary>
        /// Anonymous authentication.
        /// </summary>
        Anonymous = 1,

        /// <summary>
        /// Username/password authentication.
        /// </summary>
        UsernamePassword = 2,

        /// <summary>
        /// Windows/Kerberos based authentication.
        /// </summary>
        WindowsAuthentication = 3,

		/// <summary>
		/// No proxy is used.
		/// </summary>
		DoNotUseProxy = 4,
    }
}
