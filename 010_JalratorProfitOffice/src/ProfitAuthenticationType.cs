namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents an enum of all possible profit authentication types.
	/// </summary>
	public enum ProfitAuthenticationType
	{
		/// <summary>
		/// Authentication using the profit-specific login procedure.
		/// </summary>
		ProfitAuthentication = 0,

		/// <summary>
		/// Authentication using Windows Authentication.
		/// </summary>
		WindowsAuthentication = 1,
	}
}
