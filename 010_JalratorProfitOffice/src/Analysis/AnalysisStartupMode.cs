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
	}
}
