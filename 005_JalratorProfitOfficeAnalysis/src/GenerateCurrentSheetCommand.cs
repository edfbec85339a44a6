/*
 * Variant of the update-current-sheet command that passes true to its base constructor, whereas
 * the ribbon's plain one passes false.
 */
namespace Jalrator.Profit.Office.Analysis
{
	internal class GenerateCurrentSheetCommand: UpdateCurrentSheetCommand
	{
		#region Public Methods

		public GenerateCurrentSheetCommand()
			: base(true)
		{
		}

		#endregion
	}
}
