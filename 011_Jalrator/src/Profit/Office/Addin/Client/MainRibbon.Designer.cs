namespace Jalrator.Profit.Office.Addin.Client
{
    partial class MainRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MainRibbon(Microsoft.Office.Tools.Ribbon.RibbonFactory factory)
            : base(factory)
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainRibbon));
            this.saveOneGroup = this.Factory.CreateRibbonGroup();
            this.saveOneButton = this.Factory.CreateRibbonButton();
            this.profitSaveTab = this.Factory.CreateRibbonTab();
            this.saveMoreGroup = this.Factory.CreateRibbonGroup();
            this.saveMoreButton = this.Factory.CreateRibbonMenu();
            this.updateGroup = this.Factory.CreateRibbonGroup();
            this.saveAgainButton = this.Factory.CreateRibbonButton();
            this.saveOneGroup.SuspendLayout();
            this.profitSaveTab.SuspendLayout();
            this.saveMoreGroup.SuspendLayout();
            this.updateGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveOneGroup
            // 
            this.saveOneGroup.Items.Add(this.saveOneButton);
            this.saveOneGroup.Label = "Profit";
            this.saveOneGroup.Name = "saveOneGroup";
            this.saveOneGroup.Visible = false;
            // 
            // saveOneButton
            // 
            this.saveOneButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.saveOneButton.Description = SR.SaveNew;
            this.saveOneButton.Image = ((System.Drawing.Image)(resources.GetObject("saveOneButton.Image")));
            this.saveOneButton.Label = SR.SaveNew;
            this.saveOneButton.Name = "saveOneButton";
            this.saveOneButton.ShowImage = true;
            // 
            // profitSaveTab
            // 
            this.profitSaveTab.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.profitSaveTab.ControlId.OfficeId = "TabHome";
            this.profitSaveTab.Groups.Add(this.saveOneGroup);
            this.profitSaveTab.Groups.Add(this.saveMoreGroup);
            this.profitSaveTab.Groups.Add(this.updateGroup);
            this.profitSaveTab.Label = "TabHome";
            this.profitSaveTab.Name = "profitSaveTab";
            // 
            // saveMoreGroup
            // 
            this.saveMoreGroup.Items.Add(this.saveMoreButton);
            this.saveMoreGroup.Label = "Profit";
            this.saveMoreGroup.Name = "saveMoreGroup";
            this.saveMoreGroup.Visible = false;
            // 
            // saveMoreButton
            // 
            this.saveMoreButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.saveMoreButton.Dynamic = true;
            this.saveMoreButton.Image = ((System.Drawing.Image)(resources.GetObject("saveMoreButton.Image")));
            this.saveMoreButton.Label = SR.SaveNew;
            this.saveMoreButton.Name = "saveMoreButton";
            this.saveMoreButton.ShowImage = true;
            // 
            // updateGroup
            // 
            this.updateGroup.Items.Add(this.saveAgainButton);
            this.updateGroup.Label = "Profit";
            this.updateGroup.Name = "updateGroup";
            this.updateGroup.Visible = false;
            // 
            // saveAgainButton
            // 
            this.saveAgainButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.saveAgainButton.Description = SR.Save;
            this.saveAgainButton.Image = ((System.Drawing.Image)(resources.GetObject("saveAgainButton.Image")));
            this.saveAgainButton.Label = SR.Save;
            this.saveAgainButton.Name = "saveAgainButton";
            this.saveAgainButton.ShowImage = true;
            // 
            // MainRibbon
            // 
            this.Name = "MainRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook, Microsoft.PowerPoint.Presentation, Microsoft.Word.Documen" +
    "t";
            this.Tabs.Add(this.profitSaveTab);
            this.saveOneGroup.ResumeLayout(false);
            this.saveOneGroup.PerformLayout();
            this.profitSaveTab.ResumeLayout(false);
            this.profitSaveTab.PerformLayout();
            this.saveMoreGroup.ResumeLayout(false);
            this.saveMoreGroup.PerformLayout();
            this.updateGroup.ResumeLayout(false);
            this.updateGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab profitSaveTab;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup saveOneGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton saveOneButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup saveMoreGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu saveMoreButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup updateGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton saveAgainButton;
    }
}
