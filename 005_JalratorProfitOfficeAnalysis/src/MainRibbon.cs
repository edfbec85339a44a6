/*
 * Wires the ribbon's buttons to application commands. Initialize creates a command manager, binds
 * each button to its command together with the command's current enabled state, then overwrites
 * the designer labels with localized texts. The manager lives until the ribbon is disposed, when
 * the Disposed handler unhooks itself and disposes it. Bind relies on the manager created at the
 * start of Initialize.
 */
using System;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// The analysis tab: each control runs one command of <see cref="Commands"/> and follows its
	/// enabled state; Commands shows and hides the tab itself.
	/// </summary>
	partial class MainRibbon
	{
		#region Fields
		/// <summary>
		/// Created in Initialize and disposed with the ribbon; null before Initialize runs.
		/// </summary>
		private RibbonCommandManager _commandManager;
		#endregion

		#region Public Methods

		public void Initialize(Commands commands)
		{
			// Must exist before any Bind call, because Bind adds each control and command pair to
			// it.
			_commandManager = new RibbonCommandManager();

			Bind(openAnalysisButton, commands.OpenAnalysis);
			Bind(saveInProfitButton, commands.SaveInProfitWithSensitiveData);
			Bind(saveWithoutSensitiveDataButton, commands.SaveInProfitWithoutSensitiveData);
			Bind(removeAllDataButton, commands.RemoveAllData);
			Bind(updateAllSheetsButton, commands.UpdateAllSheets);
			Bind(updateCurrentSheetButton, commands.UpdateCurrentSheet);
			Bind(restoreColumnHeadersButton, commands.RestoreColumnHeaders);
			Bind(generateAllSheetsButton, commands.GenerateAllSheets);
			Bind(generateCurrentSheetButton, commands.GenerateCurrentSheet);
			Bind(insertPivotTableButton, commands.InsertPivotTable);
			Bind(insertFormulaButton, commands.InsertFormula);
			Bind(insertCategoryButton, commands.InsertCategory);
			Bind(sortSheetButton, commands.SortSheet);
			Bind(categoryMaintenanceButton, commands.CategoryMaintenance);
			Bind(debugTestButton, commands.DebugTest);
			Bind(debugVisibleAdminSheetButton, commands.DebugVisibleAdminSheet);
			Bind(debugClearGcButton, commands.DebugClearGc);
			Bind(validateMetaDataButton, commands.ValidateMetaData);

			// Runs after binding and replaces the designer's fixed texts with the localized ones
			// from SR.
			SetTexts();
			// Ties the manager's lifetime to the ribbon's, since the handler releases the manager.
			this.Disposed += MainRibbon_Disposed;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// A command only reports changes of its enabled state, so the control starts from the
		/// command's current state.
		/// </summary>
		private void Bind(RibbonButton control, AppCommand command)
		{
			_commandManager.Add(control, command);
			control.Enabled = command.ValidateEnabled();
		}

		private void MainRibbon_Disposed(object sender, EventArgs e)
		{
			// Detaches itself before disposing the manager, so the ribbon keeps no reference to
			// this handler.
			this.Disposed -= MainRibbon_Disposed;
			Disposer.Dispose(ref _commandManager);
		}

		private void SetTexts()
		{
			profitAnalysisTab.Label = SR.ProfitAnalysis;
			analysisGroup.Label = SR.Analysis;
			updateGroup.Label = SR.UpdateDataSheet;
			generateGroup.Label = SR.RecreatingAllDataSheets;
			insertGroup.Label = SR.AddToDataSheet;
			categoriesGroup.Label = SR.Categories;

			openAnalysisButton.Label = SR.OpenAnalysis;
			saveInProfitButton.Label = SR.SaveInProfit;
			saveWithoutSensitiveDataButton.Label = SR.ForThirdPartyExchange;
			removeAllDataButton.Label = SR.RemoveAllData;
			updateAllSheetsButton.Label = SR.UpdateAllDataSheets;
			updateCurrentSheetButton.Label = SR.UpdateCurrentDataSheet;
			restoreColumnHeadersButton.Label = SR.RestoreColumnHEaderTexts;
			generateAllSheetsButton.Label = SR.GenerateAllDataSheets;
			generateCurrentSheetButton.Label = SR.GenerateCurrentDataSheet;
			insertPivotTableButton.Label = SR.InsertPivotTable;
			insertFormulaButton.Label = SR.InsertPredefinedFunction;
			insertCategoryButton.Label = SR.InsertCategory;
			sortSheetButton.Label = SR.Sorting;
			categoryMaintenanceButton.Label = SR.CategoriesMaintenance;
		}

		#endregion
	}
}
