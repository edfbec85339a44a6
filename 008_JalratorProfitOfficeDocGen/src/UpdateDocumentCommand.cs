/*
 * Updates the active document with the wait cursor shown, once the lock and authorization check
 * passes; a failed check returns false without updating.
 */
namespace Jalrator.Profit.Office.DocGen
{
	internal class UpdateDocumentCommand : WordAppCommand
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
			var managedDocument = WordApp.ActiveManagedDocument;

			// lock and authorization
			if (!managedDocument.ValidateLockAndAuthorization())
			{
				return false;
			}

			// update preview
			managedDocument.Update();

			return true;
		}
	}
}
