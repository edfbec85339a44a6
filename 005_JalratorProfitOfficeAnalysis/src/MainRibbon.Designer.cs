namespace Jalrator.Profit.Office.Analysis
{
	partial class MainRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
	{
		private System.ComponentModel.IContainer components = null;

		public MainRibbon()
			: base(Globals.Factory.GetRibbonFactory())
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if ((disposing && (this.components != null)))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.profitAnalysisTab = this.Factory.CreateRibbonTab();
			this.analysisGroup = this.Factory.CreateRibbonGroup();
			this.openAnalysisButton = this.Factory.CreateRibbonButton();
			this.saveInProfitButton = this.Factory.CreateRibbonButton();
			this.saveWithoutSensitiveDataButton = this.Factory.CreateRibbonButton();
			this.removeAllDataButton = this.Factory.CreateRibbonButton();
			this.updateGroup = this.Factory.CreateRibbonGroup();
			this.updateAllSheetsButton = this.Factory.CreateRibbonButton();
			this.updateCurrentSheetButton = this.Factory.CreateRibbonButton();
			this.restoreColumnHeadersButton = this.Factory.CreateRibbonButton();
			this.generateGroup = this.Factory.CreateRibbonGroup();
			this.generateAllSheetsButton = this.Factory.CreateRibbonButton();
			this.generateCurrentSheetButton = this.Factory.CreateRibbonButton();
			this.insertGroup = this.Factory.CreateRibbonGroup();
			this.insertPivotTableButton = this.Factory.CreateRibbonButton();
			this.insertFormulaButton = this.Factory.CreateRibbonButton();
			this.insertCategoryButton = this.Factory.CreateRibbonButton();
			this.sortSheetButton = this.Factory.CreateRibbonButton();
			this.categoriesGroup = this.Factory.CreateRibbonGroup();
			this.categoryMaintenanceButton = this.Factory.CreateRibbonButton();
			this.debugGroup = this.Factory.CreateRibbonGroup();
			this.debugTestButton = this.Factory.CreateRibbonButton();
			this.debugVisibleAdminSheetButton = this.Factory.CreateRibbonButton();
			this.debugClearGcButton = this.Factory.CreateRibbonButton();
			this.validateMetaDataButton = this.Factory.CreateRibbonButton();
			this.profitAnalysisTab.SuspendLayout();
			this.analysisGroup.SuspendLayout();
			this.updateGroup.SuspendLayout();
			this.generateGroup.SuspendLayout();
			this.insertGroup.SuspendLayout();
			this.categoriesGroup.SuspendLayout();
			this.debugGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// profitAnalysisTab
			// 
			this.profitAnalysisTab.Groups.Add(this.analysisGroup);
			this.profitAnalysisTab.Groups.Add(this.updateGroup);
			this.profitAnalysisTab.Groups.Add(this.generateGroup);
			this.profitAnalysisTab.Groups.Add(this.insertGroup);
			this.profitAnalysisTab.Groups.Add(this.categoriesGroup);
			this.profitAnalysisTab.Groups.Add(this.debugGroup);
			this.profitAnalysisTab.Label = "PROFIT ANALYSIS";
			this.profitAnalysisTab.Name = "profitAnalysisTab";
			this.profitAnalysisTab.Visible = false;
			// 
			// analysisGroup
			// 
			this.analysisGroup.Items.Add(this.openAnalysisButton);
			this.analysisGroup.Items.Add(this.saveInProfitButton);
			this.analysisGroup.Items.Add(this.saveWithoutSensitiveDataButton);
			this.analysisGroup.Items.Add(this.removeAllDataButton);
			this.analysisGroup.Label = "Analysis";
			this.analysisGroup.Name = "analysisGroup";
			// 
			// openAnalysisButton
			// 
			this.openAnalysisButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.openAnalysisButton.Enabled = false;
			this.openAnalysisButton.Label = "Open analysis";
			this.openAnalysisButton.Name = "openAnalysisButton";
			// 
			// saveInProfitButton
			// 
			this.saveInProfitButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.saveInProfitButton.Enabled = false;
			this.saveInProfitButton.Label = "Save in Profit";
			this.saveInProfitButton.Name = "saveInProfitButton";
			// 
			// saveWithoutSensitiveDataButton
			// 
			this.saveWithoutSensitiveDataButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.saveWithoutSensitiveDataButton.Enabled = false;
			this.saveWithoutSensitiveDataButton.Label = "Save for data exchange";
			this.saveWithoutSensitiveDataButton.Name = "saveWithoutSensitiveDataButton";
			// 
			// removeAllDataButton
			// 
			this.removeAllDataButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.removeAllDataButton.Enabled = false;
			this.removeAllDataButton.Label = "Remove all data";
			this.removeAllDataButton.Name = "removeAllDataButton";
			// 
			// updateGroup
			// 
			this.updateGroup.Items.Add(this.updateAllSheetsButton);
			this.updateGroup.Items.Add(this.updateCurrentSheetButton);
			this.updateGroup.Items.Add(this.restoreColumnHeadersButton);
			this.updateGroup.Label = "Update";
			this.updateGroup.Name = "updateGroup";
			// 
			// updateAllSheetsButton
			// 
			this.updateAllSheetsButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.updateAllSheetsButton.Enabled = false;
			this.updateAllSheetsButton.Label = "All data sheets";
			this.updateAllSheetsButton.Name = "updateAllSheetsButton";
			// 
			// updateCurrentSheetButton
			// 
			this.updateCurrentSheetButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.updateCurrentSheetButton.Enabled = false;
			this.updateCurrentSheetButton.Label = "Data sheet";
			this.updateCurrentSheetButton.Name = "updateCurrentSheetButton";
			// 
			// restoreColumnHeadersButton
			// 
			this.restoreColumnHeadersButton.Enabled = false;
			this.restoreColumnHeadersButton.Label = "Restore column headers";
			this.restoreColumnHeadersButton.Name = "restoreColumnHeadersButton";
			// 
			// generateGroup
			// 
			this.generateGroup.Items.Add(this.generateAllSheetsButton);
			this.generateGroup.Items.Add(this.generateCurrentSheetButton);
			this.generateGroup.Label = "Generate";
			this.generateGroup.Name = "generateGroup";
			// 
			// generateAllSheetsButton
			// 
			this.generateAllSheetsButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.generateAllSheetsButton.Enabled = false;
			this.generateAllSheetsButton.Label = "All data sheets";
			this.generateAllSheetsButton.Name = "generateAllSheetsButton";
			// 
			// generateCurrentSheetButton
			// 
			this.generateCurrentSheetButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.generateCurrentSheetButton.Enabled = false;
			this.generateCurrentSheetButton.Label = "Data sheet";
			this.generateCurrentSheetButton.Name = "generateCurrentSheetButton";
			// 
			// insertGroup
			// 
			this.insertGroup.Items.Add(this.insertPivotTableButton);
			this.insertGroup.Items.Add(this.insertFormulaButton);
			this.insertGroup.Items.Add(this.insertCategoryButton);
			this.insertGroup.Items.Add(this.sortSheetButton);
			this.insertGroup.Label = "Insert";
			this.insertGroup.Name = "insertGroup";
			// 
			// insertPivotTableButton
			// 
			this.insertPivotTableButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.insertPivotTableButton.Enabled = false;
			this.insertPivotTableButton.Label = "PivotTable";
			this.insertPivotTableButton.Name = "insertPivotTableButton";
			// 
			// insertFormulaButton
			// 
			this.insertFormulaButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.insertFormulaButton.Enabled = false;
			this.insertFormulaButton.Label = "Formula";
			this.insertFormulaButton.Name = "insertFormulaButton";
			// 
			// insertCategoryButton
			// 
			this.insertCategoryButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.insertCategoryButton.Enabled = false;
			this.insertCategoryButton.Label = "Category";
			this.insertCategoryButton.Name = "insertCategoryButton";
			// 
			// sortSheetButton
			// 
			this.sortSheetButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.sortSheetButton.Enabled = false;
			this.sortSheetButton.Label = "Sort";
			this.sortSheetButton.Name = "sortSheetButton";
			// 
			// categoriesGroup
			// 
			this.categoriesGroup.Items.Add(this.categoryMaintenanceButton);
			this.categoriesGroup.Label = "Categories";
			this.categoriesGroup.Name = "categoriesGroup";
			// 
			// categoryMaintenanceButton
			// 
			this.categoryMaintenanceButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.categoryMaintenanceButton.Enabled = false;
			this.categoryMaintenanceButton.Label = "Categories";
			this.categoryMaintenanceButton.Name = "categoryMaintenanceButton";
			// 
			// debugGroup
			// 
			this.debugGroup.Items.Add(this.debugTestButton);
			this.debugGroup.Items.Add(this.debugVisibleAdminSheetButton);
			this.debugGroup.Items.Add(this.debugClearGcButton);
			this.debugGroup.Items.Add(this.validateMetaDataButton);
			this.debugGroup.Label = "Debug";
			this.debugGroup.Name = "debugGroup";
			this.debugGroup.Visible = false;
			// 
			// debugTestButton
			// 
			this.debugTestButton.Enabled = false;
			this.debugTestButton.Label = "Test";
			this.debugTestButton.Name = "debugTestButton";
			// 
			// debugVisibleAdminSheetButton
			// 
			this.debugVisibleAdminSheetButton.Enabled = false;
			this.debugVisibleAdminSheetButton.Label = "Admin sheet";
			this.debugVisibleAdminSheetButton.Name = "debugVisibleAdminSheetButton";
			// 
			// debugClearGcButton
			// 
			this.debugClearGcButton.Enabled = false;
			this.debugClearGcButton.Label = "Clear GC";
			this.debugClearGcButton.Name = "debugClearGcButton";
			// 
			// validateMetaDataButton
			// 
			this.validateMetaDataButton.Enabled = false;
			this.validateMetaDataButton.Label = "Validate";
			this.validateMetaDataButton.Name = "validateMetaDataButton";
			// 
			// MainRibbon
			// 
			this.Name = "MainRibbon";
			this.RibbonType = "Microsoft.Excel.Workbook";
			this.Tabs.Add(this.profitAnalysisTab);
			this.profitAnalysisTab.ResumeLayout(false);
			this.profitAnalysisTab.PerformLayout();
			this.analysisGroup.ResumeLayout(false);
			this.analysisGroup.PerformLayout();
			this.updateGroup.ResumeLayout(false);
			this.updateGroup.PerformLayout();
			this.generateGroup.ResumeLayout(false);
			this.generateGroup.PerformLayout();
			this.insertGroup.ResumeLayout(false);
			this.insertGroup.PerformLayout();
			this.categoriesGroup.ResumeLayout(false);
			this.categoriesGroup.PerformLayout();
			this.debugGroup.ResumeLayout(false);
			this.debugGroup.PerformLayout();
			this.ResumeLayout(false);
		}

		#region Designer generated code

		internal Microsoft.Office.Tools.Ribbon.RibbonTab profitAnalysisTab;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup analysisGroup;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton openAnalysisButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton saveInProfitButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton saveWithoutSensitiveDataButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton removeAllDataButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup updateGroup;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton updateAllSheetsButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton updateCurrentSheetButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton restoreColumnHeadersButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup generateGroup;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton generateAllSheetsButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton generateCurrentSheetButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup insertGroup;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton insertPivotTableButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton insertFormulaButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton insertCategoryButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton sortSheetButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup categoriesGroup;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton categoryMaintenanceButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonGroup debugGroup;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton debugTestButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton debugVisibleAdminSheetButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton debugClearGcButton;
		internal Microsoft.Office.Tools.Ribbon.RibbonButton validateMetaDataButton;

		#endregion
	}
}
