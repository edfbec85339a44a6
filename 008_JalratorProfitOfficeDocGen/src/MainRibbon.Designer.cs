namespace Jalrator.Profit.Office.DocGen {
	
	
	partial class MainRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase {
		
		private System.ComponentModel.IContainer components = null;
		
		public MainRibbon() : 
				base(Globals.Factory.GetRibbonFactory()) {
			this.InitializeComponent();
		}
		
		protected override void Dispose(bool disposing) {
			if ((disposing && (this.components != null))) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.profitDocGenTab = this.Factory.CreateRibbonTab();
			this.documentGroup = this.Factory.CreateRibbonGroup();
			this.saveButton = this.Factory.CreateRibbonButton();
			this.updateButton = this.Factory.CreateRibbonButton();
			this.previewButton = this.Factory.CreateRibbonButton();
			this.insertGroup = this.Factory.CreateRibbonGroup();
			this.insertFieldMenu = this.Factory.CreateRibbonMenu();
			this.insertSubDocumentMenu = this.Factory.CreateRibbonMenu();
			this.debugGroup = this.Factory.CreateRibbonGroup();
			this.showDataButton = this.Factory.CreateRibbonButton();
			this.profitDocGenTab.SuspendLayout();
			this.documentGroup.SuspendLayout();
			this.insertGroup.SuspendLayout();
			this.debugGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// profitDocGenTab
			// 
			this.profitDocGenTab.Groups.Add(this.documentGroup);
			this.profitDocGenTab.Groups.Add(this.insertGroup);
			this.profitDocGenTab.Groups.Add(this.debugGroup);
			this.profitDocGenTab.Label = "PROFIT DOCUMENTEN";
			this.profitDocGenTab.Name = "profitDocGenTab";
			this.profitDocGenTab.Visible = false;
			// 
			// documentGroup
			// 
			this.documentGroup.Items.Add(this.saveButton);
			this.documentGroup.Items.Add(this.updateButton);
			this.documentGroup.Items.Add(this.previewButton);
			this.documentGroup.Label = "Document";
			this.documentGroup.Name = "documentGroup";
			// 
			// saveButton
			// 
			this.saveButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.saveButton.Label = "Opslaan in Profit";
			this.saveButton.Name = "saveButton";
			this.saveButton.OfficeImageId = "BuildingBlocksSaveTableOfContents";
			this.saveButton.ShowImage = true;
			// 
			// updateButton
			// 
			this.updateButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.updateButton.Label = "Vernieuwen";
			this.updateButton.Name = "updateButton";
			this.updateButton.OfficeImageId = "Refresh";
			this.updateButton.ShowImage = true;
			// 
			// previewButton
			// 
			this.previewButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.previewButton.Label = "Voorbeeld";
			this.previewButton.Name = "previewButton";
			this.previewButton.OfficeImageId = "ReadingViewShowPrintedPage";
			this.previewButton.ShowImage = true;
			// 
			// insertGroup
			// 
			this.insertGroup.Items.Add(this.insertFieldMenu);
			this.insertGroup.Items.Add(this.insertSubDocumentMenu);
			this.insertGroup.Label = "Invoegen";
			this.insertGroup.Name = "insertGroup";
			// 
			// insertFieldMenu
			// 
			this.insertFieldMenu.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.insertFieldMenu.Dynamic = true;
			this.insertFieldMenu.Label = "Veld";
			this.insertFieldMenu.Name = "insertFieldMenu";
			this.insertFieldMenu.OfficeImageId = "IndexMarkEntry";
			this.insertFieldMenu.ShowImage = true;
			// 
			// insertSubDocumentMenu
			// 
			this.insertSubDocumentMenu.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
			this.insertSubDocumentMenu.Dynamic = true;
			this.insertSubDocumentMenu.Label = "Subdocument";
			this.insertSubDocumentMenu.Name = "insertSubDocumentMenu";
			this.insertSubDocumentMenu.OfficeImageId = "DataFormAddRecord";
			this.insertSubDocumentMenu.ShowImage = true;
			// 
			// debugGroup
			// 
			this.debugGroup.Items.Add(this.showDataButton);
			this.debugGroup.Name = "debugGroup";
			this.debugGroup.Visible = false;
			// 
			// showDataButton
			// 
			this.showDataButton.Label = ".";
			this.showDataButton.Name = "showDataButton";
			// 
			// MainRibbon
			// 
			this.Name = "MainRibbon";
			this.RibbonType = "Microsoft.Word.Document";
			this.Tabs.Add(this.profitDocGenTab);
			this.profitDocGenTab.ResumeLayout(false);
			this.profitDocGenTab.PerformLayout();
			this.documentGroup.ResumeLayout(false);
			this.documentGroup.PerformLayout();
			this.insertGroup.ResumeLayout(false);
			this.insertGroup.PerformLayout();
			this.debugGroup.ResumeLayout(false);
			this.debugGroup.PerformLayout();
			this.ResumeLayout(false);
		}
		
		#region Designer generated code
		
		internal Microsoft.Office.Tools.Ribbon.RibbonTab profitDocGenTab;

		internal Microsoft.Office.Tools.Ribbon.RibbonGroup insertGroup;

		internal Microsoft.Office.Tools.Ribbon.RibbonGroup documentGroup;

		internal Microsoft.Office.Tools.Ribbon.RibbonGroup debugGroup;

		internal Microsoft.Office.Tools.Ribbon.RibbonMenu insertFieldMenu;
		
		internal Microsoft.Office.Tools.Ribbon.RibbonButton previewButton;
		
		internal Microsoft.Office.Tools.Ribbon.RibbonButton updateButton;
		
		internal Microsoft.Office.Tools.Ribbon.RibbonButton saveButton;
		
		internal Microsoft.Office.Tools.Ribbon.RibbonButton showDataButton;
		
		internal Microsoft.Office.Tools.Ribbon.RibbonMenu insertSubDocumentMenu;
		
		#endregion
	}
}
