namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents an enumeration of analysis file formats.
	/// </summary>
	public enum AnalysisFileFormat
	{
		/// <summary>
		/// The legacy file format.
		/// </summary>
		Legacy = 0,

		/// <summary>
		/// The binary file format.
		/// </summary>
		Binary = 1,
	}
}
