/*
 * Chooses one of the four ProfitSaveFunctions routines from the active item's document settings
 * and runs it with one OSCClient that is disposed afterwards.
 */
using System;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Client.Insite;

namespace Jalrator.Profit.Office.Addin.Client;

/// <summary>
/// Update in PROFIT.
/// </summary>
public class UpdateInProfitCommand : BaseAppCommand
{
	/// <summary>
	/// Executes an command asynchronously.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <exception cref="T:System.NullReferenceException"></exception>
	public override void ExecuteInner(object parameter, IProgress<int> progress)
	{
		IManagedItem activeManagedItem = AppCommands.ManagedApplication.ActiveManagedItem;
		// The environment comes from the item's own EnvironmentId, not from a ribbon tag.
		EnvironmentSetting environmentSettings = AppCommands.ManagedApplication.GetEnvironmentSettings(activeManagedItem.DocumentSettings.EnvironmentId);
		bool ask = false;
		// Only a boxed bool sets ask. Any other parameter, including a RibbonButton, means no
		// confirmation is shown.
		if (parameter is bool)
		{
			ask = (bool)parameter;
		}
		progress.Report(10);
		using (OSCClient client = new OSCClient(environmentSettings))
		{
			// The order of the checks decides the routine. Example: SubjectId 0 and SubjectTypeId
			// -3 goes to SaveItem. SubjectId 5 wins over any SubjectTypeId. A fiscal report is
			// used only when both values are 0, and otherwise nothing is saved.
			if (activeManagedItem.DocumentSettings.SubjectId > 0)
			{
				ProfitSaveFunctions.SaveNewSubject(progress, ask, client, environmentSettings, activeManagedItem);
			}
			else if (activeManagedItem.DocumentSettings.SubjectTypeId > 0)
			{
				ProfitSaveFunctions.SaveNewFiscalDocument(progress, client, environmentSettings, activeManagedItem);
			}
			else if (activeManagedItem.DocumentSettings.SubjectTypeId < 0)
			{
				ProfitSaveFunctions.SaveItem(progress, ask, client, environmentSettings, activeManagedItem);
			}
			else if (activeManagedItem.DocumentSettings.FiscalReport)
			{
				ProfitSaveFunctions.SaveFiscalReport(progress, ask, client, environmentSettings, activeManagedItem);
			}
		}
		// Also reached when no branch matched or the user declined, because those cases return
		// normally.
		progress.Report(100);
		progress.Report(0);
	}
}
