/*
 * Adds Profit save controls to the Office Home tab for Excel, PowerPoint and Word documents, and
 * chooses which control group is visible each time the managed application opens an item.
 * Initialize must be called before any item opens: it stores the application, binds the ribbon
 * buttons to save or update commands, builds a dropdown of environments when more than one is
 * usable, and subscribes to item-open and Disposed events. The usable-environment dictionary built
 * at setup is later read by ManagedItemOpened to pick between a single save button, the
 * environment menu or the update button. Disposal unhooks the events and releases the command
 * list.
 */
namespace Jalrator.Profit.Office.Addin.Client
{
    using Jalrator.Profit.Office.Client;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Microsoft.Office.Tools.Ribbon;
    using Profit.Office.Client;

    public partial class MainRibbon : RibbonBase
    {
        /// <summary>
        /// Must run after the constructor and before any item opens, because InitializeMenu and
        /// ConnectEvents both depend on the fields assigned here.
        /// </summary>
        public void Initialize(IManagedApplication managedApp)
        {
            _managedApp = managedApp;

            _ribbonCommandList = new RibbonCommandList();

            InitializeMenu();
            ConnectEvents(true);
        }

        /// <summary>
        /// Unhooks both handlers before the command list is disposed and set to null.
        /// </summary>
        private void MainRibbon_Disposed(object sender, EventArgs e)
        {
            ConnectEvents(false);

            if (_ribbonCommandList != null)
            {
                _ribbonCommandList.Dispose();
                _ribbonCommandList = null;
            }

            _environmentSettings = null;
        }

        private void ConnectEvents(bool connect)
        {
            if (connect)
            {
                this.Disposed += MainRibbon_Disposed;
                _managedApp.ManagedItemOpened += ManagedItemOpened;
            }
            else
            {
                this.Disposed -= MainRibbon_Disposed;
                _managedApp.ManagedItemOpened -= ManagedItemOpened;
            }
        }

        private void InitializeMenu()
        {
            _ribbonCommandList.Add(saveOneButton, AppCommands.SaveInProfitCommand);
            _ribbonCommandList.Add(saveAgainButton, AppCommands.UpdateInProfitCommand);

            // Keeps only environments whose InsiteSite and EnvironmentId are both non-empty; for
            // example, three configured environments with one blank site leave two entries.
            _environmentSettings = SettingsManager.Instance.PccSettings.EnvironmentSettings
                .Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0)
                .ToDictionary(x => x.Key, x => x.Value);

            // With zero or one usable environment no menu is built; the single-save group covers
            // those cases.
            if (_environmentSettings != null && _environmentSettings.Count > 1)
            {
                RibbonCommandMenu saveMoreCommandMenu = new RibbonCommandMenu(this.saveMoreButton);

                foreach (KeyValuePair<string, EnvironmentSetting> kvp in _environmentSettings)
                {
                    // One menu button per usable environment; the environment key is used as both
                    // the label and the Tag, and every button is bound to the same save command.
                    var button = this.Factory.CreateRibbonButton();
                    button.Label = kvp.Key;
                    button.Tag = kvp.Key;
                    button.ScreenTip = SR.Environment(kvp.Key);
                    button.SuperTip = $"{kvp.Key} - {kvp.Value.InsiteSite} - {kvp.Value.WebServiceUrl}";

                    this.saveMoreButton.Items.Add(button);
                    saveMoreCommandMenu.Add(button, AppCommands.SaveInProfitCommand);
                }

                _ribbonCommandList.Add(saveMoreCommandMenu);
            }
        }

        /// <summary>
        /// An item whose DocumentSettings is set shows only the update group; otherwise the visible
        /// group depends on how many usable environments InitializeMenu found.
        /// </summary>
        private void ManagedItemOpened(object sender, EventArgs eventArgs)
        {
            if (((IManagedItem)sender).DocumentSettings != null)
            {
                this.saveOneGroup.Visible = false;
                this.saveMoreGroup.Visible = false;
                this.updateGroup.Visible = true;
            }
            else
            {
                // With no usable environment the save button is still shown, but disabled.
                if (_environmentSettings == null || !_environmentSettings.Any())
                {
                    this.saveOneGroup.Visible = true;
                    this.saveOneButton.Enabled = false;
                    this.saveMoreGroup.Visible = false;
                    this.updateGroup.Visible = false;
                }
                else if (_environmentSettings.Count == 1)
                {
                    this.saveOneGroup.Visible = true;
                    this.saveOneButton.Enabled = true;
                    this.saveMoreGroup.Visible = false;
                    this.updateGroup.Visible = false;
                }
                else
                {
                    // With two or more environments the user picks one from the dropdown built in
                    // InitializeMenu.
                    this.saveOneGroup.Visible = false;
                    this.saveMoreGroup.Visible = true;
                    this.updateGroup.Visible = false;
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required constructor for the RibbonBase.
        /// </summary>
        public MainRibbon(RibbonFactory factory)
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

        /// <summary>
        /// All three groups start hidden, so none of them appears until ManagedItemOpened runs; the
        /// tab attaches to the built-in Home tab through its Office control id.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainRibbon));
            this.profitSaveTab = this.Factory.CreateRibbonTab();
            this.saveOneGroup = this.Factory.CreateRibbonGroup();
            this.saveOneButton = this.Factory.CreateRibbonButton();
            this.updateGroup = this.Factory.CreateRibbonGroup();
            this.saveAgainButton = this.Factory.CreateRibbonButton();
            this.saveMoreGroup = this.Factory.CreateRibbonGroup();
            this.saveMoreButton = this.Factory.CreateRibbonMenu();
            this.profitSaveTab.SuspendLayout();
            this.saveOneGroup.SuspendLayout();
            this.updateGroup.SuspendLayout();
            this.saveMoreGroup.SuspendLayout();
            this.SuspendLayout();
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
            // MainRibbon
            // 
            this.Name = "MainRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook, Microsoft.PowerPoint.Presentation, Microsoft.Word.Document";
            this.Tabs.Add(this.profitSaveTab);
            this.profitSaveTab.ResumeLayout(false);
            this.profitSaveTab.PerformLayout();
            this.saveOneGroup.ResumeLayout(false);
            this.saveOneGroup.PerformLayout();
            this.updateGroup.ResumeLayout(false);
            this.updateGroup.PerformLayout();
            this.saveMoreGroup.ResumeLayout(false);
            this.saveMoreGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
