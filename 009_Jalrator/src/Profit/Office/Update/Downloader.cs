/*
 * Downloads an update file with WebClient, reports progress through bindable properties and checks
 * the result against an expected MD5 hash. WebClient progress events feed ProgressPercentage and
 * ProgressText, and each setter raises PropertyChanged. Cancelling the source created in the
 * constructor, which Dispose does, aborts the transfer through a registered callback. A failed or
 * cancelled download, or a hash mismatch, deletes the file on disk and rethrows to the caller.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Jalrator.Annotations;
using Jalrator.Profit.Office.Client;
namespace Jalrator.Profit.Office.Update
{
    internal class Downloader : INotifyPropertyChanged, IDisposable
    {
        private readonly WebClient _webClient;
        private string _progressText;
        private int _progressPercentage;
        private CancellationTokenSource _cancellationTokenSource;
        internal Downloader()
        {
            _webClient = new WebClient();
            _webClient.DownloadProgressChanged += WebClientOnDownloadProgressChanged;
            _cancellationTokenSource = new CancellationTokenSource();
            // Ties cancellation to the WebClient: cancelling this source calls CancelAsync, which
            // ends the pending DownloadFileTaskAsync with an exception.
            _cancellationTokenSource.Token.Register(() => { _webClient.CancelAsync(); });
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path cancels; the finalizer passes false and does nothing.
            if (disposing && CancellationToken != null)
            {
                // webclient is cancelled in CancellationToken.Register
                CancellationToken.Cancel();
            }
        }
        ~Downloader()
        {
            Dispose(false);
        }
        public CancellationTokenSource CancellationToken
        {
            get { return _cancellationTokenSource; }
            set
            {
                _cancellationTokenSource = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public int ProgressPercentage
        {
            get { return _progressPercentage; }
            set
            {
                _progressPercentage = value;
                OnPropertyChanged();
            }
        }
        public string ProgressText
        {
            get { return _progressText; }
            set
            {
                _progressText = value;
                OnPropertyChanged();
            }
        }
        internal async Task DownloadFileAsync(Uri location, string md5, string filename)
        {
            try
            {
                await _webClient.DownloadFileTaskAsync(location, filename);
                await Task.Run(() =>
                {
                    ProgressText = SR.ValidatingFile;
                    
                    // Both sides are compared in lower case, because HashFile returns lower-case
                    // hex while the expected md5 may arrive in either case.
                    if (Util.HashFile(filename, HashType.MD5) != md5.ToLower())
                    {
                        throw new Exception(SR.ValidatingFileFailed);
                    }
                });
            }
            catch (Exception ex)
            {
                WriteLog.WriteErrorLog(ex);
                // Whatever failed, including cancellation or a hash mismatch, any file at that
                // path is deleted before rethrowing, so no partial or mismatching file is left
                // behind.
                var f = new FileInfo(filename);
                if (f.Exists)
                {
                    f.Delete();
                }
                throw;
            }
        }
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        private void WebClientOnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            ProgressPercentage = e.ProgressPercentage;
            // Received and total sizes use two and one decimal places; for example 1,572,864 of
            // 10,485,760 bytes gives "1.50MB" and "10.0MB".
            ProgressText = SR.DownloadedFilesProgress(
                Util.FormatBytes(e.BytesReceived, 2, true),
                Util.FormatBytes(e.TotalBytesToReceive, 1, true));
        }
    }
}
