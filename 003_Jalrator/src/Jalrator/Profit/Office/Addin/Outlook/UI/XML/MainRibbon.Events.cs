using Jalrator.Profit.Office.Client;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;

namespace Jalrator.Profit.Office.Addin.Outlook.UI.XML
{
    public partial class MainRibbon
    {
        private Microsoft.Office.Interop.Outlook.Explorer _explorer;
        private Microsoft.Office.Interop.Outlook.Inspectors _inspectors;

        /// <summary>
        /// Hooks (or unhooks) the Outlook events the ribbon follows: the selection, new inspectors
        /// and their activation, sending, and mail arriving in Sent Items.
        /// </summary>
        private void ConnectEvents(bool connect)
        {
            if (connect)
            {
                _explorer = _application.ActiveExplorer();
                _inspectors = _application.Inspectors;
                _items = _application.Session.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderSentMail).Items;

                _explorer.SelectionChange += MainRibbon_SelectionChange;
                _inspectors.NewInspector += InspectorsOnNewInspector;
                _inspectors.NewInspector += Inspectors_NewInspector;
                _application.ItemSend += Application_ItemSend;
                _items.ItemAdd += Items_ItemAdd;
            }
            else if (_explorer != null)
            {
                _explorer.SelectionChange -= MainRibbon_SelectionChange;
                _inspectors.NewInspector -= InspectorsOnNewInspector;
                _inspectors.NewInspector -= Inspectors_NewInspector;
                _application.ItemSend -= Application_ItemSend;
                _items.ItemAdd -= Items_ItemAdd;

                MarshalHelper.Release(_items);
                MarshalHelper.Release(_inspectors);
                MarshalHelper.Release(_explorer);
                _items = null;
                _inspectors = null;
                _explorer = null;
            }
        }

        private void Inspectors_NewInspector(Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            var events = (Microsoft.Office.Interop.Outlook.InspectorEvents_10_Event)inspector;
            Microsoft.Office.Interop.Outlook.InspectorEvents_10_CloseEventHandler close = null;
            close = () =>
            {
                events.Activate -= Inspector_Activate;
                events.Close -= close;
            };
            events.Activate += Inspector_Activate;
            events.Close += close;
        }

        private void Inspector_Activate()
        {
            // The activated window shows its own item, so the toggle image is read again.
            _ribbon?.Invalidate();
        }

        private void Application_ItemSend(object item, ref bool cancel)
        {
            // A mail marked "save after sending" carries the user property; it must not make
            // Outlook send the mail in its rich-text format.
            var mailItem = item as MailItem;
            if (MailFunctions.CheckUserProperties(mailItem))
            {
                MailFunctions.SuppressUserPropertyPrinting(mailItem);
            }
        }

        private void Items_ItemAdd(object item)
        {
            // The sent copy of a marked mail lands in Sent Items: the mark is cleared and the mail
            // saved in Profit.
            var mailItem = item as MailItem;
            if (!MailFunctions.CheckUserProperties(mailItem))
            {
                return;
            }

            MailFunctions.DeleteUserProperty(mailItem);

            if (string.IsNullOrEmpty(this._chosenEnvironment))
            {
                this._chosenEnvironment = SettingsManager.Instance.PccSettings.GetEnvironmentSettingInsiteOnly().EnvironmentId;
            }

            SaveMailInProfitCommand command = new SaveMailInProfitCommand
            {
                EnvironmentId = _chosenEnvironment,
                ManagedMailItem = ManagedMailItem.Create(mailItem)
            };

            command.Execute(null);
        }
    }
}
