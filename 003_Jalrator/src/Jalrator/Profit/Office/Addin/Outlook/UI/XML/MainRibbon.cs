/*
 * Supplies the Outlook ribbon's XML and callbacks. GetCustomUI returns one embedded markup file
 * for the explorer, compose and read windows. The environment dropdown and its visibility
 * callbacks all repeat the same filter over SettingsManager's environment settings, keeping
 * entries whose InsiteSite and EnvironmentId are both non-empty, so count, labels and selected
 * index stay aligned. The chosen environment is loaded into _chosenEnvironment in Ribbon_Load,
 * changed by the dropdown or by SendToProfit_Click, and written back to the settings. Callbacks
 * that call _ribbon depend on Ribbon_Load having stored it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;
using Exception = System.Exception;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using SR = Jalrator.Profit.Office.Addin.Client.SR;

namespace Jalrator.Profit.Office.Addin.Outlook.UI.XML
{
    [ComVisible(true)]
    public partial class MainRibbon : Microsoft.Office.Core.IRibbonExtensibility
    {
        /// <summary>
        /// Stored by Ribbon_Load; invalidating it makes Office call the get callbacks again, which
        /// is how images and dropdown state refresh.
        /// </summary>
        private Microsoft.Office.Core.IRibbonUI _ribbon;
        private Microsoft.Office.Interop.Outlook.Application _application;
        private Microsoft.Office.Interop.Outlook.Items _items;
        /// <summary>
        /// Holds either a settings key (set by the dropdown) or an EnvironmentId (set by the
        /// fallback in SendToProfit_Click), which is why dropDown_getSelectedItemIndex compares
        /// against both.
        /// </summary>
        private string _chosenEnvironment;
        /// <summary>
        /// GetManifestResourceStream matches these names case-sensitively, so they must equal the
        /// embedded resource names exactly or the image getters return null.
        /// </summary>
        private readonly string _imgOffResource = "Jalrator.Profit.Office.Addin.Outlook.Resources.ToggleGrijs.ico";
        private readonly string _imgOnResource = "Jalrator.Profit.Office.Addin.Outlook.Resources.ToggleGroen.ico";
        private readonly string _imgSendToProfitOff = "Jalrator.Profit.Office.Addin.Outlook.Resources.SendToProfitOff.ico";
        private readonly string _imgSendToProfitOn = "Jalrator.Profit.Office.Addin.Outlook.Resources.SendToProfitOn.ico";

        /// <summary>
        /// Example: three settings, one with an empty InsiteSite, gives 2 dropdown items.
        /// </summary>
        public int DropDownEnvironmentItemCount(Microsoft.Office.Core.IRibbonControl control)
        {
            return SettingsManager.Instance.PccSettings.EnvironmentSettings.Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0).ToList().Count;
        }

        // Retourneer de aan te passen Ribbon XML op basis van de Id
        public string GetCustomUI(string ribbonId)
        {
            // All three known windows get the same markup; any other ribbon id returns null, so
            // Office receives no markup for it.
            switch (ribbonId)
            {
                case "Microsoft.Outlook.Explorer":
                    return GetResourceText("Jalrator.Profit.Office.Addin.Outlook.UI.XML.MainRibbon.xml");
                case "Microsoft.Outlook.Mail.Compose":
                    return GetResourceText("Jalrator.Profit.Office.Addin.Outlook.UI.XML.MainRibbon.xml");
                case "Microsoft.Outlook.Mail.Read":
                    return GetResourceText("Jalrator.Profit.Office.Addin.Outlook.UI.XML.MainRibbon.xml");
                default:
                    return null;
            }
        }

        public System.Drawing.Bitmap GetImageSendOff(Microsoft.Office.Core.IRibbonControl control)
        {
            Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(_imgSendToProfitOff);
            if (s != null)
            {
                return new System.Drawing.Bitmap(s);
            }
            return null;
        }

        public System.Drawing.Bitmap GetImageSendOn(Microsoft.Office.Core.IRibbonControl control)
        {
            Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(_imgSendToProfitOn);
            if (s != null)
            {
                return new System.Drawing.Bitmap(s);
            }
            return null;
        }

        public System.Drawing.Bitmap GetImageStateMore(Microsoft.Office.Core.IRibbonControl control)
        {
            // The image shows whether the current mail item carries the user property that
            // toggleBtn_Click adds or removes.
            if (MailFunctions.CheckUserProperties(MailFunctions.GetMailItem(control)))
            {
                Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(_imgOnResource);
                if (s != null)
                {
                    return new System.Drawing.Bitmap(s);
                }
            }
            else
            {
                Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(_imgOffResource);
                if (s != null)
                {
                    return new System.Drawing.Bitmap(s);
                }
            }
            return null;
        }

        public void GetTheSelectedItemInDropDown(Microsoft.Office.Core.IRibbonControl control, string itemId, int index)
        {
            // The index Office passes is a position in the same filtered set that the count and
            // labels came from, so ElementAt maps it back to that entry's key.
            _chosenEnvironment = SettingsManager.Instance.PccSettings.EnvironmentSettings.Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0).ToDictionary(x => x.Key, x => x.Value).Keys.ElementAt(index);
            SettingsManager.Instance.PccSettings.ChosenEnvironment = _chosenEnvironment;
            // A failed save is swallowed, so the choice still holds for this session through
            // _chosenEnvironment and the in-memory settings.
            try
            {
                SettingsManager.Instance.Save();
            }
            catch (Exception)
            {
                // igrnore
            }
            
            // Makes Office ask dropDown_getSelectedItemIndex again so the dropdown shows the new
            // choice.
            _ribbon.InvalidateControl(control.Id);
        }

        public string dropDownEnvironment_getItemLabel(Microsoft.Office.Core.IRibbonControl control, int index)
        {
            // The label shown is the settings key itself, the same value
            // GetTheSelectedItemInDropDown stores.
            return SettingsManager.Instance.PccSettings.EnvironmentSettings.Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0).ToDictionary(x => x.Key,
                x => x.Value
            ).Keys.ElementAt(index);
        }

        public int dropDown_getSelectedItemIndex(Microsoft.Office.Core.IRibbonControl control)
        {
            Dictionary<string, EnvironmentSetting> environmentSettings = SettingsManager.Instance.PccSettings.EnvironmentSettings.Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0).ToDictionary(x => x.Key, x => x.Value);
            // With zero or one eligible environment the index is always 0.
            if (environmentSettings.Count <= 1) 
            {
                return 0;
            }
            
            var i = 0;
            
            var chosenIndex = -1;
            foreach (var setting in environmentSettings)
            {
                // The last match wins. Example: entries A, B, C with _chosenEnvironment "B" gives
                // 1; with no match the index falls back to 0.
                if (setting.Key == this._chosenEnvironment || setting.Value.EnvironmentId == this._chosenEnvironment)
                {
                    chosenIndex = i;
                }
                i++;
            }
            if (chosenIndex == -1)
            {
                chosenIndex = 0;
            }
            return chosenIndex;

        }

        /// <summary>
        /// Together with the next two callbacks: 0 eligible environments shows only the
        /// NoEnvironments controls, 1 shows Environments, and 2 or more shows both Environments and
        /// MoreEnvironments.
        /// </summary>
        public bool Environments_Visible(Microsoft.Office.Core.IRibbonControl control)
        {
            return SettingsManager.Instance.PccSettings.EnvironmentSettings.Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0).ToList().Count > 0;
        }

        /// <summary>
        /// Invalidates every control, so per-item state such as the toggle image follows the new
        /// selection.
        /// </summary>
        private void MainRibbon_SelectionChange()
        {
            _ribbon.Invalidate();
        }

        public bool MoreEnvironments_Visible(Microsoft.Office.Core.IRibbonControl control)
        {
            return SettingsManager.Instance.PccSettings.EnvironmentSettings.Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0).ToList().Count > 1;
        }

        public bool NoEnvironments_Visible(Microsoft.Office.Core.IRibbonControl control)
        {
            return SettingsManager.Instance.PccSettings.EnvironmentSettings.Where(e => e.Value.InsiteSite.Length > 0 && e.Value.EnvironmentId.Length > 0).ToList().Count == 0;
        }


        #region Ribbon Callbacks

        /// <summary>
        /// Deze methode wordt aangeroepen wanneer het lint van Outlook wordt geladen
        /// </summary>
        /// <param name="ribbonUi">The object holding Ribbon controls</param>
        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbonUi)
        {
            // De Outlook Application ophalen
            _application = Globals.ThisAddIn.Application;
            // Called with true here and with false in Ribbon_Shutdown.
            ConnectEvents(true);
            // Restores the last saved choice so the dropdown index and SendToProfit_Click start
            // from it.
            this._chosenEnvironment = SettingsManager.Instance.PccSettings.ChosenEnvironment;

            // De Ribbon opslaan zodat we het buttons kunnen herladen
            _ribbon = ribbonUi;
        }

        public void Ribbon_Shutdown(Microsoft.Office.Core.IRibbonUI ribbonUi)
        {
            ConnectEvents(false);
        }

        /// <summary>
        /// Slaat het e-mailbericht op in Profit
        /// </summary>
        /// <param name="control">The object holding Ribbon button</param>
        public void SendToProfit_Click(Microsoft.Office.Core.IRibbonControl control)
        {
            // Haal het e-mailbericht op waarbij de edit window geopend is
            MailItem mailItem = MailFunctions.GetMailItem(control);

            // Nothing to save without a mail item, and no progress screen is opened.
            if (mailItem == null)
            {
                return;
            }

            var progress = MailFunctions.ShowProgressScreen();
            
            // With no choice yet, the EnvironmentId from GetEnvironmentSettingInsiteOnly is used.
            if(System.String.IsNullOrEmpty(this._chosenEnvironment)) {
                this._chosenEnvironment = SettingsManager.Instance.PccSettings.GetEnvironmentSettingInsiteOnly().EnvironmentId;
            }

            // Saves only when the choice differs; unlike the dropdown handler, a save error here
            // is not caught.
            if(SettingsManager.Instance.PccSettings.ChosenEnvironment != _chosenEnvironment) {
                SettingsManager.Instance.PccSettings.ChosenEnvironment = _chosenEnvironment;
                SettingsManager.Instance.Save();
            }

            SaveMailInProfitCommand command = new SaveMailInProfitCommand
            {
                EnvironmentId = _chosenEnvironment,
                ManagedMailItem = ManagedMailItem.Create(mailItem)
            };

            // The progress screen opened above is closed only after Execute returns.
            command.Execute(null);
            progress.Close();
        }

        public void toggleBtn_Click(Microsoft.Office.Core.IRibbonControl control, bool isPressed)
        {
            MailItem mailItem = MailFunctions.GetMailItem(control);

            // Each click flips the property: added when absent, removed when present.
            if (!MailFunctions.CheckUserProperties(mailItem))
            {
                MailFunctions.AddUserProperty(mailItem);
            }
            else
            {
                MailFunctions.DeleteUserProperty(mailItem);
            }

            // The whole ribbon is invalidated so GetImageStateMore redraws the toggle from the new
            // property state.
            _ribbon.Invalidate();
        }

        public string GetButtonLabelText(Microsoft.Office.Core.IRibbonControl control)
        {
            // Same localized label for every control that uses this callback.
            return SR.SaveNew;
        }

        #endregion

        /// <summary>
        /// Looks the name up case-insensitively among the manifest resource names, then opens the
        /// stream by the exact stored name; returns null when nothing matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();

            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A newly opened inspector window gets its buttons re-evaluated against its own mail item.
        /// </summary>
        private void InspectorsOnNewInspector(Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            _ribbon.Invalidate();
        }
    }
}
