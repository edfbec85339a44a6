/*
 * Variant of the update-all command that passes true to its base constructor, whereas the ribbon's
 * plain update command passes false.
 */
namespace Jalrator.Profit.Office.Analysis
{
	internal class GenerateAllSheetsCommand: UpdateAllSheetsCommand
	{
		#region Public Methods

		public GenerateAllSheetsCommand()
			: base(true)
		{
		}

		#endregion
	}
}
