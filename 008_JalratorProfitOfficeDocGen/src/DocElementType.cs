namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// The kind of a template element; the values index ParsedField's tag table.
	/// </summary>
	internal enum DocElementType
	{
		Field = 0,
		Range = 1
	}
}
