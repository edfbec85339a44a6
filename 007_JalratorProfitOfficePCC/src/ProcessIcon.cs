using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jalrator.Profit.Office.Client;
using Jalrator.Properties;
using Jalrator.Profit.Office.Update;

namespace Jalrator.Profit.Office.PCC
{
    ///	<summary>
    ///	Notify icon
    ///	</summary>
    internal class ProcessIcon : IDisposable
    {
        #region Members

        /// <summary>
        /// The NotifyIcon object.
        /// </summary>
        private readonly NotifyIcon _notifyIcon;

        /// <summary>
        /// Where balloons are shown: the UI thread's context, or the thread pool where none is set.
        /// </summary>
        private readonly SynchronizationContext _uiContext;

        #endregion

        #region Initialize

        /// <summary>
        /// Initializes a new instance of the ProcessIcon class.
        /// </summary>
        public ProcessIcon()
        {
            // Instantiate the NotifyIcon object.
            _notifyIcon = new NotifyIcon();
            _uiContext = SynchronizationContext.Current ?? new SynchronizationContext();

            // React to changes of the environments and the settings
            SettingsManager.Instance.PccSettings.EnvironmentSettings.CollectionChanged += EnvironmentSettingsChanged;
            // Switches the update menu items when UpdateAvailable changes.
            SettingsManager.Instance.PccSettings.PropertyChanged += PccSettings_PropertyChanged;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // No need for the finalizers now because we've just disposed of all resources.
        }

        ~ProcessIcon()
        {
            Dispose(false);
        }

        /// <summary>
        /// From the finalizer, disposing is false and the NotifyIcon is left alone, since it may
        /// already have been finalized.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _notifyIcon != null)
            {
                _notifyIcon.Dispose();
            }
        }
        #endregion

        #region Display

        /// <summary>
        /// Displays the icon in the system tray.
        /// </summary>
        public void Display()
        {
            // Put the icon in the system tray and allow it react to mouse clicks.			
            _notifyIcon.MouseClick += NotifyIcon_MouseClick;
            // Starts with the error icon until DetermineDisplayIconAsync finds a connected
            // environment.
            _notifyIcon.Icon = Resources.PROFIT_16px_ERR;
            _notifyIcon.Text = SR.Title;
            _notifyIcon.Visible = true;

            // Attach a context menu.
            _notifyIcon.ContextMenuStrip = new ContextMenus().Create(new NotifyBalloon(_notifyIcon));

            // Async run initial checks: update available and determine icon to show.
            Task.Run(() =>
            {
                TrayCommands.ReValidateCanExecuteCommands(null);
                // The update check starts only after the icon is set. ContinueWith hands back the
                // update-check task without awaiting it.
                DetermineDisplayIconAsync().ContinueWith(task =>
                {
                    return CheckForUpdateTask();
                });
            });
        }

        /// <summary>
        /// Displays a balloon with supplied data.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="message"></param>
        public void ShowEnvironmentErrorMessage(string environmentId, string message)
        {
            string title = SR.Title + " : " + environmentId;
            // The balloon timeout is 5000 ms. The title holds the environment id, for example
            // SR.Title followed by " : A".
            _notifyIcon.Tag = null;
            ShowBalloonTip(title, message, ToolTipIcon.Error);
        }

        /// <summary>
        /// Displays a balloon tip with supplied data.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="message"></param>
        public void ShowEnvironmentInfoMessage(string environmentId, string message)
        {
            string title = SR.Title;
            // Only the exact text "Connected" gets once-per-environment handling. It becomes
            // SR.ConnectedNotMes plus the id, so id "A" gives SR.ConnectedNotMes followed by " A".
            if (message.Equals("Connected"))
            {
                // Show the connected message only once when it first connects.
                bool displayedMessage = false;
                message = message.Replace("Connected", SR.ConnectedNotMes + " " + environmentId);
                var environmentSetting = SettingsManager.Instance.PccSettings.GetEnvironmentSetting(environmentId);
                // For an unknown environment id, nothing is shown.
                if (environmentSetting == null)
                    return;

                // IsConnectedShown true means the message is still due. It is cleared and saved
                // after showing, so later reconnects show nothing.
                if (environmentSetting.IsConnectedShown)
                {
                    displayedMessage = true;
                    _notifyIcon.Tag = null;
                    ShowBalloonTip(title, message, ToolTipIcon.Info);
                }

                if(displayedMessage)
                {
                    environmentSetting.IsConnectedShown = false;
                    SettingsManager.Instance.Save();
                }
            }
            else
            {
                // The environment id is added to the title only when more than one environment is
                // configured.
                title = (SettingsManager.Instance.PccSettings.EnvironmentSettings.Count > 1) ? SR.Title + " : " + environmentId : SR.Title;
                 _notifyIcon.Tag = null;
                 ShowBalloonTip(title, message, ToolTipIcon.Info);
            }
        }

        /// <summary>
        /// Shows a balloon for 5000 ms on the UI thread: Mono's WinForms makes the balloon a window
        /// of the calling thread, which needs that thread's message loop to close or be clicked.
        /// </summary>
        private void ShowBalloonTip(string title, string message, ToolTipIcon icon)
        {
            _uiContext.Post(state => _notifyIcon.ShowBalloonTip(5000, title, message, icon), null);
        }

        public NotifyIcon NotifyIcon
        {
            get { return _notifyIcon; }
        }

        #endregion
        #region Event handlers

        private void NotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Handle mouse button clicks.
            if (e.Button == MouseButtons.Left)
            {
                // Start Settings window
                TrayCommands.OpenSettingsWindow.Execute(e);
            }
        }
        /// <summary>
        /// Event handler PccSettings_PropertyChanged for UpdateAvailable.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PccSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Client.PCCSettings.UpdateAvailable))
            {
                PCCSettings settings = SettingsManager.Instance.PccSettings;
                // Items are looked up by their keys; exactly one of the two is visible at a time.
                _notifyIcon.ContextMenuStrip.Items["updateAvailable"].Visible = settings.UpdateAvailable;
                _notifyIcon.ContextMenuStrip.Items["checkForUpdate"].Visible = !settings.UpdateAvailable;
            }
        }
        private async Task CheckForUpdateTask()
        {
            // No update check runs unless updating is allowed. The 5000 ms wait lets connections
            // come up before AnyEnvrionmentConnected is read.
            if (SettingsManager.Instance.PccSettings.UpdatingAllowed)
            {
                // Allow some time for active connections to connect
                await Task.Delay(5000);
                // Only check when there is a connection
                if (SettingsManager.Instance.PccSettings.AnyEnvrionmentConnected)
                {
                    // The balloon and the save happen only when UpdateAvailable goes from false to
                    // true, so repeat checks stay silent.
                    if (await UpdateInfoService.IsUpdateAvailableAsync() &&
                        !SettingsManager.Instance.PccSettings.UpdateAvailable)
                    {
                        SettingsManager.Instance.PccSettings.UpdateAvailable = true;
                        SettingsManager.Instance.Save();
                        _notifyIcon.Tag = null;
                        ShowBalloonTip(SR.Title, SR.UpdateText, ToolTipIcon.Warning);
                    }
                }
            }
        }

        private async Task DetermineDisplayIconAsync()
        {
            PCCSettings settings = SettingsManager.Instance.PccSettings;
            // With no environments configured, the error icon is set without reading the
            // connection state.
            if (settings.EnvironmentSettings.Count == 0)
            {
                _notifyIcon.Icon = Resources.PROFIT_16px_ERR;
                return;
            }

            // Change the color to red if there isn't any environment connected
            await Task.Run(() =>
            {
                // Shows the normal icon if any environment is connected; otherwise it shows the
                // error icon.
                _notifyIcon.Icon = settings.AnyEnvrionmentConnected ? Resources.PROFIT_16px : Resources.PROFIT_16px_ERR;
            });
        }

        private void EnvironmentSettingsChanged(Object sender, NotifyCollectionChangedEventArgs args)
        {
            // Async run checks: update available and determine icon to show.
            Task.Run(() =>
            {
                // Same sequence as in Display, rerun whenever the environment list changes.
                TrayCommands.ReValidateCanExecuteCommands(null);
                DetermineDisplayIconAsync().ContinueWith(task =>
                {
                    return CheckForUpdateTask();
                });
            });
        }
        #endregion
    }
}
