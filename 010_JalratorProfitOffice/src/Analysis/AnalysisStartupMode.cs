namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Represents an enumeration of Analysis startup modes.
	/// </summary>
	public enum AnalysisStartupMode
	{
		/// <summary>
		/// No Publish, no Edit.
		/// </summary>
		Generate = 0,

		/// <summary>
		/// Publish, no Edit.
		/// </summary>
		Publish = 1,

		/// <summary>
		/// Edit.
		/// </summary>
		Edit = 2,

		/// <summary>
		/// Connect: opened to view, without Edit.
		/// </summary>
		Connect = 3,

		/// <summary>
		/// Maintenance: the analysis itself is maintained and saved in Profit.
		/// </summary>
		Maintenance = 4,
	}
}
