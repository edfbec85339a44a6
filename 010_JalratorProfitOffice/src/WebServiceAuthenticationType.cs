namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents an enumeration indicating the type of authentication to use on an outgoing web service call.
	/// </summary>
	public enum WebServiceAuthenticationType
	{
		/// <summary>
		/// The call is made as the anonymous user.
		/// </summary>
		Anonymous = 0,

		/// <summary>
		/// The call is made using the currently logged-in Windows user.
		/// </summary>
		WindowsAuthentication = 1,
	}
}
