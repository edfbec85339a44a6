using Jalrator.NotificationHub.Client;
using Jalrator.Profit.Office.Client;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;

namespace Jalrator.Profit.Office.PCC
{
    /// <summary>
    /// PCC's application context. 
    /// Shows the tray icon and handles incoming notifications.
    /// </summary>
    public class CommunicationCenter : IDisposable
    {
        private readonly ProcessIcon _processIcon;
        private readonly ConcurrentDictionary<Guid, bool> _handledNotifications = new ConcurrentDictionary<Guid, bool>();

        private readonly NotificationManager _notificationManager;

        /// <summary>
        /// Initializes the context of PCC.
        /// </summary>
        public CommunicationCenter()
        {
            _processIcon = new ProcessIcon();
            _notificationManager = new NotificationManager(NotificationHandlerAsync);
            _processIcon.NotifyIcon.BalloonTipClicked += HandleMessageClicked;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, so it releases nothing.
            if (disposing)
            {
                _processIcon?.Dispose();
                _notificationManager?.Dispose();
            }
        }

        ~CommunicationCenter()
        {
            Dispose(false);
        }

        /// <summary>
        /// Checks whether the given file is a settings file and adds its settings.
        /// </summary>
        /// <param name="file">The path of the file.</param>
        public bool AddSettings(string file)
        {
            if (!file.Contains(".poci"))
            {
                // Inform the user of the wrong file extension.
                FriendlyMessageBox.ShowFriendlyMessage(SR.NoPociFile);
            }
            else
            {
                // Use the settings in the file and save them when they were added.
                if (SettingsManager.Instance.AddSettings(file))
                {
                    SettingsManager.Instance.Save();
                }
                // Returns true for any file naming a .poci file, even when no settings were added
                // and nothing was saved.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles the command line arguments.
        /// </summary>
        /// <param name="file">The path of the file.</param>
        public void HandleCommandLine(string file)
        {
            // The extension is compared in lower case, so ".POCI" matches. A null extension falls
            // to the default case.
            switch (Path.GetExtension(file)?.ToLower())
            {
                case ".poci":
                    AddSettings(file);
                    break;
                case ".ptaxrep":
                    TrayCommands.OpenFiscalReport.Execute(file);
                    break;
                case ".cvpdf":
                    TrayCommands.ConvertToPdf.Execute(file);
                    break;
                default:
                    FriendlyMessageBox.ShowFriendlyMessage(SR.UnknownFileType);
                    break;
            }
        }

        /// <summary>
        /// Converts the settings, shows the process icon and starts the notifications.
        /// </summary>
        public void Start()
        {
            SettingsConversion.StartSettingsConversion();
            _processIcon.Display();
            // Notification setup runs on the thread pool and is not awaited, so Start returns
            // without waiting for it.
            _ = Task.Run(() => _notificationManager.InitializeAsync());
            RegistrySettings.DeleteAddinKeys();
        }

        private void HandleMessageClicked(object sender, EventArgs eventArgs)
        {
            // Only the balloon of a ready file carries its notification; other balloons do nothing.
            (_processIcon.NotifyIcon.Tag as NotificationMessage)?.HandleClick();
        }

        private async Task NotificationHandlerAsync(NotificationMessage notification)
        {
            // The message ID decides whether a notification is handled, so a repeated ID is
            // ignored and each notification is shown only once. IDs are never removed, so the set
            // grows for the lifetime of the context.
            if (_handledNotifications.TryAdd(notification.MessageId, true))
            {
                try
                {
                    await notification.InitializeAsync(_processIcon);
                }
                catch (Exception ex)
                {
                    WriteLog.WriteErrorLog("Something went wrong with initializing the notification.", ex);
                }
            }
        }
    }
}
