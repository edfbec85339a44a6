/*
 * Holds one instance of each ribbon command and keeps their enabled states and the analysis ribbon
 * tab in step with Excel. Events from the managed Excel wrapper and its workbook collection lead
 * either to a sheet-level refresh or to a workbook-level refresh, and the workbook-level refresh
 * includes the sheet-level one. Handlers are attached in the constructor and removed on Dispose,
 * both against the same stored wrapper.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.Analysis
{
	internal class Commands: DisposableTracker
	{
		#region Fields
		private ManagedExcelApp _managedExcel;
		public readonly CategoryMaintenanceCommand CategoryMaintenance = new CategoryMaintenanceCommand();
		public readonly DebugTestCommand DebugTest = new DebugTestCommand();
		public readonly DebugVisibleAdminSheetCommand DebugVisibleAdminSheet = new DebugVisibleAdminSheetCommand();
		public readonly DebugClearGcCommand DebugClearGc = new DebugClearGcCommand();
		public readonly InsertCategoryCommand InsertCategory = new InsertCategoryCommand();
		public readonly InsertFormulaCommand InsertFormula = new InsertFormulaCommand();
		public readonly InsertPivotTableCommand InsertPivotTable = new InsertPivotTableCommand();
		public readonly GenerateAllSheetsCommand GenerateAllSheets = new GenerateAllSheetsCommand();
		public readonly GenerateCurrentSheetCommand GenerateCurrentSheet = new GenerateCurrentSheetCommand();
		public readonly OpenAnalysisCommand OpenAnalysis = new OpenAnalysisCommand();
		public readonly RemoveAllDataCommand RemoveAllData = new RemoveAllDataCommand();
		/// <summary>
		/// The same class appears twice: true keeps sensitive data on save, while false also clears
		/// pivot caches and asks for confirmation first.
		/// </summary>
		public readonly SaveInProfitCommand SaveInProfitWithSensitiveData = new SaveInProfitCommand(true);
		public readonly SaveInProfitCommand SaveInProfitWithoutSensitiveData = new SaveInProfitCommand(false);
		public readonly SortSheetCommand SortSheet = new SortSheetCommand();
		public readonly UpdateAllSheetsCommand UpdateAllSheets = new UpdateAllSheetsCommand(false);
		public readonly RestoreColumnHeadersCommand RestoreColumnHeaders = new RestoreColumnHeadersCommand();
		public readonly UpdateCurrentSheetCommand UpdateCurrentSheet = new UpdateCurrentSheetCommand(false);
		public readonly ValidateMetaDataCommand ValidateMetaData = new ValidateMetaDataCommand();
		#endregion

		#region Constructors

		public Commands(ManagedExcelApp managedExcel)
		{
			// Without a managed Excel no events are connected, and Dispose disconnects
			// nothing either.
			if (managedExcel != null)
			{
				_managedExcel = managedExcel;
				ConnectEvents(true);
			}

			// Neither refresh list includes these two commands, so their enabled state is
			// evaluated only here, even when no managed Excel was given.
			DebugVisibleAdminSheet.ValidateEnabled();
			DebugClearGc.ValidateEnabled();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Handlers are removed only during managed disposal, and only if the constructor attached
		/// them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing && _managedExcel != null)
			{
				ConnectEvents(false);
			}
		}

		#endregion

		#region Private Methods

		private void ManagedExcel_ActiveSheetChanged(object sender, EventArgs e)
		{
			UpdateSheetDependencies();
		}

		/// <summary>
		/// Category count changes from workbooks other than the active one are ignored, because the
		/// ribbon reflects only the active workbook.
		/// </summary>
		private void ManagedExcel_ActiveWorkbookCategoryCountChanged(object sender, EventArgs e)
		{
			if (sender == Globals.ThisAddIn.ManagedExcel.ActiveManagedWoorkbook)
			{
				UpdateWorkbookDependencies();
			}
		}

		/// <summary>
		/// A data sheet sender needs only the sheet-level commands refreshed; any other sender
		/// triggers the full workbook refresh.
		/// </summary>
		private void ManagedExcel_DataSheetValidationCompleted(object sender, EventArgs e)
		{
			if (sender is ManagedDataSheet)
			{
				UpdateSheetDependencies();
			}
			else
			{
				UpdateWorkbookDependencies();
			}
		}

		private void ManagedWorkbooks_WorkbookActivated(object sender, ManagedWorkbookEventArgs e)
		{
			UpdateWorkbookDependencies();
		}

		private void ManagedWorkbooks_WorkbookClosed(object sender, WorkbookClosedEventArgs e)
		{
			UpdateWorkbookDependencies();
		}

		/// <summary>
		/// Both branches list the same five handlers, so disposal removes everything the
		/// constructor added.
		/// </summary>
		private void ConnectEvents(bool connect)
		{
			if (connect)
			{
				_managedExcel.DataSheetValidationCompleted += ManagedExcel_DataSheetValidationCompleted;
				_managedExcel.ActiveWorkbookCategoryCountChanged +=
					ManagedExcel_ActiveWorkbookCategoryCountChanged;
				_managedExcel.ActiveSheetChanged += ManagedExcel_ActiveSheetChanged;
				_managedExcel.ManagedWorkbooks.WorkbookClosed += ManagedWorkbooks_WorkbookClosed;
				_managedExcel.ManagedWorkbooks.WorkbookActivated += ManagedWorkbooks_WorkbookActivated;
			}
			else
			{
				_managedExcel.DataSheetValidationCompleted -= ManagedExcel_DataSheetValidationCompleted;
				_managedExcel.ActiveWorkbookCategoryCountChanged -=
					ManagedExcel_ActiveWorkbookCategoryCountChanged;
				_managedExcel.ActiveSheetChanged -= ManagedExcel_ActiveSheetChanged;
				_managedExcel.ManagedWorkbooks.WorkbookClosed -= ManagedWorkbooks_WorkbookClosed;
				_managedExcel.ManagedWorkbooks.WorkbookActivated -= ManagedWorkbooks_WorkbookActivated;
			}
		}

		/// <summary>
		/// Writes Visible only when it differs from the requested value, so repeated refreshes
		/// leave unchanged ribbon controls untouched.
		/// </summary>
		private void SetVisibilty(RibbonButton item, bool isVisible)
		{
			if (item.Visible != isVisible)
			{
				item.Visible = isVisible;
			}
		}

		private void SetVisibilty(RibbonSplitButton item, bool isVisible)
		{
			if (item.Visible != isVisible)
			{
				item.Visible = isVisible;
			}
		}

		private void SetVisibilty(RibbonGroup item, bool isVisible)
		{
			if (item.Visible != isVisible)
			{
				item.Visible = isVisible;
			}
		}

		private void SetVisibilty(RibbonTab item, bool isVisible)
		{
			if (item.Visible != isVisible)
			{
				item.Visible = isVisible;
			}
		}

		/// <summary>
		/// Refreshes the commands whose enabled state depends on the active data sheet. It runs on
		/// sheet changes and as the first step of the workbook refresh.
		/// </summary>
		private void UpdateSheetDependencies()
		{
			InsertCategory.ValidateEnabled();
			InsertFormula.ValidateEnabled();
			InsertPivotTable.ValidateEnabled();
			GenerateCurrentSheet.ValidateEnabled();
			UpdateCurrentSheet.ValidateEnabled();
			SortSheet.ValidateEnabled();
			RestoreColumnHeaders.ValidateEnabled();
			UpdateCurrentSheet.ValidateEnabled();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Full refresh in three steps: the sheet-level commands, then the workbook-level commands,
		/// then the analysis tab's visibility.
		/// </summary>
		public void UpdateWorkbookDependencies()
		{
			UpdateSheetDependencies();

			CategoryMaintenance.ValidateEnabled();
			DebugTest.ValidateEnabled();
			UpdateAllSheets.ValidateEnabled();
			GenerateAllSheets.ValidateEnabled();
			RemoveAllData.ValidateEnabled();
			SaveInProfitWithSensitiveData.ValidateEnabled();
			SaveInProfitWithoutSensitiveData.ValidateEnabled();
			UpdateAllSheets.ValidateEnabled();
			ValidateMetaData.ValidateEnabled();

			ManagedWorkbook managedWorkbook = Globals.ThisAddIn.ManagedExcel.ActiveManagedWoorkbook;

			// A null active workbook, for example after the last managed workbook closes, hides
			// the tab.
			bool isTabVisible = managedWorkbook != null;

			MainRibbon ribbon = Globals.Ribbons.MainRibbon;

			RibbonTab profitAnalysisTab = ribbon.profitAnalysisTab;

			SetVisibilty(profitAnalysisTab, isTabVisible);
		}

		#endregion
	}
}
