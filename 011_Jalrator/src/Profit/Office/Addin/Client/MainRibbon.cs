/*
 * Connects the ribbon's controls to the hosting application and switches which group is visible
 * for each opened item. Initialize stores the application, binds the save and update buttons to
 * commands, and builds a per-environment menu when two or more environments qualify, then
 * subscribes to item openings. The open handler shows one group, chosen by whether the item has
 * document settings and by how many environments qualify. Disposal unsubscribes and releases the
 * command list.
 */
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Linq;
using Jalrator.Profit.Office.Client;
using Microsoft.Office.Core;

namespace Jalrator.Profit.Office.Addin.Client
{
    public partial class MainRibbon
    {
        private IManagedApplication _managedApp;
        private RibbonCommandList _ribbonCommandList;
        /// <summary>
        /// Holds only environments with both a non-empty site and environment id; its count decides
        /// which group the open handler shows.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, EnvironmentSetting> _environmentSettings;

        public void Initialize(IManagedApplication managedApp)
        {
            _managedApp = managedApp;
            _ribbonCommandList = new RibbonCommandList();
            // The menu and filtered settings are built before events are connected, so the open
            // handler never sees them unset.
            InitializeMenu();
            ConnectEvents(true);
        }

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

        private void ConnectEvents(Boolean connect)
        {
            if (connect)
            {
                this.Disposed += new EventHandler(MainRibbon_Disposed);
                _managedApp.ManagedItemOpened += new EventHandler(ManagedItemOpened);
            }
            else
            {
                // Removing a freshly created delegate works because delegates for the same method
                // and target compare equal.
                this.Disposed -= new EventHandler(MainRibbon_Disposed);
                _managedApp.ManagedItemOpened -= new EventHandler(ManagedItemOpened);
            }
        }

        private void InitializeMenu()
        {
            _ribbonCommandList.Add(saveOneButton, AppCommands.SaveInProfitCommand);
            _ribbonCommandList.Add(saveAgainButton, AppCommands.UpdateInProfitCommand);

            // Get the environments for which a site and environmentId are available
            _environmentSettings =
                SettingsManager.Instance.PccSettings.EnvironmentSettings
                .Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0)
                .ToDictionary(x => x.Key, y => y.Value);

            // The dropdown is built only for two or more environments; a single environment is
            // served by the plain save button. Example: three qualifying environments add three
            // buttons, each bound to the save command.
            if (_environmentSettings != null && _environmentSettings.Count > 1)
            {
                RibbonCommandMenu ribbonCommandMenu = new RibbonCommandMenu(saveMoreButton);

                foreach (var environmentSetting in _environmentSettings)
                {
                    RibbonButton ribbonButton = this.Factory.CreateRibbonButton();
                    ribbonButton.Label = environmentSetting.Key;
                    // Label and Tag both hold the environment key.
                    ribbonButton.Tag = environmentSetting.Key;
                    ribbonButton.ScreenTip = SR.Environment(environmentSetting.Key);
                    ribbonButton.SuperTip = environmentSetting.Key + " - " + environmentSetting.Value.InsiteSite + " - " + environmentSetting.Value.WebServiceUrl;
                    saveMoreButton.Items.Add(ribbonButton);
                    ribbonCommandMenu.Add(ribbonButton, AppCommands.SaveInProfitCommand);
                }
                _ribbonCommandList.Add(ribbonCommandMenu);
            }
        }

        private void ManagedItemOpened(object sender, EventArgs eventArgs)
        {
            // The sender must be an IManagedItem; any other sender throws an InvalidCastException.
            IManagedItem managedItem = (IManagedItem)sender;

            // Items with document settings get only the update group, whatever the environment
            // count.
            if (managedItem.DocumentSettings != null)
            {
                saveOneGroup.Visible = false;
                saveMoreGroup.Visible = false;
                updateGroup.Visible = true;
            }
            else
            {
                // With no qualifying environment the save group still appears, but its button is
                // disabled.
                if (_environmentSettings == null || _environmentSettings.Count() == 0)
                {
                    saveOneGroup.Visible = true;
                    saveOneButton.Enabled = false;
                    saveMoreGroup.Visible = false;
                    updateGroup.Visible = false;
                }
                else if (_environmentSettings.Count == 1)
                {
                    saveOneGroup.Visible = true;
                    saveOneButton.Enabled = true;
                    saveMoreGroup.Visible = false;
                    updateGroup.Visible = false;
                }
                else
                {
                    saveOneGroup.Visible = false;
                    saveMoreGroup.Visible = true;
                    updateGroup.Visible = false;
                }
            }
        }
    }
}
