namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// The outcome of parsing a Word field as a template element.
	/// </summary>
	internal enum FieldParsingResult
	{
		/// <summary>A template element with its data.</summary>
		Success,
		/// <summary>A template element that cannot be read; it is reported as corrupt.</summary>
		Invalid,
		/// <summary>Not a template element, such as an ordinary Word field.</summary>
		NoMatch
	}
}
