/*
 * Saves the active document through its TrySave while the wait cursor is shown, and returns that
 * result.
 */
namespace Jalrator.Profit.Office.DocGen
{
	internal class SaveInProfitCommand : WordAppCommand
	{
		protected override bool OnExecute(RMenuItem item)
		{
			using (new WordTask())
			{
				return ExecuteCore();
			}
		}

		bool ExecuteCore()
		{
			return WordApp.ActiveManagedDocument.TrySave();
		}
	}
}
