/*
 * Backs the update view: construction starts an update check, and its result sets UpdateInfo and
 * the UpdateAvailable flag, which is also saved in settings. The download command's can-execute
 * check returns UpdateAvailable. Downloading saves the file under the default download directory,
 * verifies it through Downloader, starts it as a process and shuts the application down. Dispose
 * cancels any running download.
 */
using Jalrator.Profit.Office.Client;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Jalrator.Profit.Office.Addin.Client;
namespace Jalrator.Profit.Office.Update
{
    internal class UpdateViewModel : ViewModelBase
    {
        private IAsyncCommand _checkForUpdatesCommand;
        private IAsyncCommand _downloadUpdateCommand;
        private Downloader _downloader;
        private bool _updateAvailable;
        private UpdateInfo _updateInfo;

        public UpdateViewModel()
        {
            _downloader = new Downloader();
            // The update check is triggered here through the command rather than waiting for the
            // user.
            CheckForUpdatesCommand.Execute(null);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Disposing the Downloader cancels its token and with it any download in progress.
            if (disposing && _downloader != null)
            {
                _downloader.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~UpdateViewModel()
        {
            Dispose(false);
        }
        public IAsyncCommand CheckForUpdatesCommand
        {
            get
            {
                if (_checkForUpdatesCommand == null)
                    _checkForUpdatesCommand = AsyncCommand.Create<string>(CheckForUpdatesTask);

                return _checkForUpdatesCommand;
            }
        }
        public Downloader Downloader
        {
            get { return _downloader; }
            private set { _downloader = value; OnPropertyChanged(); }
        }
        public IAsyncCommand DownloadUpdateCommand
        {
            get
            {
                if (_downloadUpdateCommand == null)
                    _downloadUpdateCommand = AsyncCommand.Create(DownloadUpdateTask, IsUpdateAvailable);

                return _downloadUpdateCommand;
            }
        }
        public bool UpdateAvailable
        {
            get { return _updateAvailable; }
            private set { _updateAvailable = value; OnPropertyChanged(); }
        }
        public UpdateInfo UpdateInfo
        {
            get { return _updateInfo; }
            private set { _updateInfo = value; OnPropertyChanged(); }
        }
        private async Task<string> CheckForUpdatesTask()
        {
            UpdateInfo = await UpdateInfoService.GetUpdateInfoAsync();
            
            // With no newer version the flag is cleared and saved, and the text reports the check
            // time as SR.Today followed by the time, e.g. "14:05".
            if (UpdateInfo == null)
            {
                UpdateAvailable = false;
                SettingsManager.Instance.PccSettings.UpdateAvailable = false;
                SettingsManager.Instance.Save();
                return SR.LastChecked($"{SR.Today} {DateTime.Now:HH:mm}");
            }
            
            UpdateAvailable = true;
            SettingsManager.Instance.PccSettings.UpdateAvailable = true;
            SettingsManager.Instance.Save();
            return SR.NewVersionAvailable;
        }
        private async Task DownloadUpdateTask()
        {
            // Path.GetFileName drops any directory part of the server-supplied name before it is
            // combined with the default download directory.
            var tempFile = FileUtil.NextAvailableFilename(Path.Combine(FileUtil.GetDefaultDownloadDirectory(), Path.GetFileName(UpdateInfo.FileName)));
            
            // If the download or hash check throws, the later steps are skipped, so the saved flag
            // stays set and the application keeps running.
            await Downloader.DownloadFileAsync(UpdateInfo.FileUrl, UpdateInfo.FileHash, tempFile);
            
            
            SettingsManager.Instance.PccSettings.UpdateAvailable = false;
            SettingsManager.Instance.Save();
            
            
            await Task.Delay(500); // little delay for the user
            
            // The downloaded file is started and, when a process object comes back, its main
            // window is brought forward before this application exits.
            var p = Process.Start(tempFile);
            if(p != null)
                WinApi.BringToFront(p.MainWindowTitle);
            
            Application.Current.Shutdown();
        }
        private bool IsUpdateAvailable(object o)
        {
            return UpdateAvailable;
        }
    }
}
