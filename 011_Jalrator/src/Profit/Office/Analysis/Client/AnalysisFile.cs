/*
 * Downloads an analysis workbook from the analysis service into a new temporary folder and reports
 * progress through the Downloading event. An instance holds the environment, system and analysis
 * ids plus a description, and FromDescription builds one by asking the service to resolve a
 * description into those ids. Download creates the folder, then DownloadInternal opens a service
 * connection, asks for the file's size and format, creates a uniquely named file and reads the
 * content chunk by chunk from increasing offsets. The resulting path is cached, and failures are
 * wrapped in a MessageException after the folder is removed.
 */
using System;
using System.IO;
using System.ServiceModel;

using Jalrator.AnalysisServiceReference;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis.Client
{
    /// <summary>
    /// Progress data for one received chunk: FileSize is the total reported by the service and
    /// BytesWritten the running total so far, so 5 MB received of a 20 MB file gives 25 percent.
    /// </summary>
    public class AnalysisFileDownloadingEventArgs : EventArgs
    {
        private long _fileSize;
        private long _bytesWritten;

        public AnalysisFileDownloadingEventArgs(long fileSize, long bytesWritten)
        {
            _fileSize = fileSize;
            _bytesWritten = bytesWritten;
        }

        public long BytesWritten
        {
            get { return _bytesWritten; }
        }

        public long FileSize
        {
            get { return _fileSize; }
        }
    }

    public class AnalysisFile
    {
        private EnvironmentSetting _settings;
        private string _environmentId;
        private string _systemId;
        private string _analysisId;
        private string _description;

        private string _downloadFilePath;
        /// <summary>
        /// Passed to PathHelper.GetValidFileName as the characters not allowed in the file name
        /// made from the description: the platform's invalid file name characters plus square
        /// brackets.
        /// </summary>
        private static readonly string _invalidFileNameCharacters = String.Concat(new String(Path.GetInvalidFileNameChars()), "[]");

        private AnalysisFile()
        { }

        /// <summary>
        /// The settings are looked up by environment id, and GetEnvironmentSettings throws when
        /// there is no entry for it.
        /// </summary>
        public AnalysisFile(string environmentId, string systemId, string analysisId, string description) :
              this(environmentId, systemId, analysisId, description, GetEnvironmentSettings(environmentId))
        { }

        public AnalysisFile(string environmentId, string systemId, string analysisId, string description, EnvironmentSetting settings)
        {
            _environmentId = environmentId;
            _settings = settings;

            _systemId = systemId;
            _analysisId = analysisId;
            _description = description;
        }

        public string Download()
        {
            if (_downloadFilePath != null)
            {
                // file has already been downloaded
                return _downloadFilePath;
            }

            // Creating the folder also starts removal of expired sibling folders, and each
            // download gets its own new folder.
            var folder = AnalysisFolder.Create();
            try
            {
                _downloadFilePath = DownloadInternal(folder.FolderPath);
                return _downloadFilePath;
            }
            catch (FaultException ex)
            {
                // Uses the server-side exception embedded in the SOAP fault as the inner exception
                // when there is one, and otherwise the fault itself.
                if (!SoapExceptionHelper.TryGetEmbeddedException(ex, out var exception))
                {
                    exception = ex;
                }

                // The using block in DownloadInternal has already closed the file, so the folder
                // and any partly written file are removed, and _downloadFilePath stays null so a
                // later call starts a fresh download.
                folder.TryDelete();
                throw new MessageException(SR.GeneralConnectionError, exception);
            }
            catch (Exception ex)
            {
                folder.TryDelete();
                throw new MessageException(SR.GeneralConnectionError, ex);
            }
        }

        /// <summary>
        /// Settings are resolved first, because an empty environment id is then taken from them. An
        /// empty description throws before any connection is opened, and a null or empty reply from
        /// the service becomes a not-found MessageException.
        /// </summary>
        public static AnalysisFile FromDescription(string environmentId, string description, EnvironmentSetting settings = null)
        {
            if (settings == null)
            {
                settings = SettingsManager.Instance.PccSettings.GetEnvironmentSetting(environmentId);
            }

            if (String.IsNullOrEmpty(environmentId))
            {
                environmentId = settings.EnvironmentId;
            }

            if (String.IsNullOrEmpty(description))
                throw new Exception("No description specified.");

            var credentials = settings.GetProfitCredentials();

            using (var client = AnalysisClientConnection.Open(settings))
            {
                string data;

                try
                {
                    data = client.Client.GetAnalysisSystemIdGuidFromDescription(
                        ProxyExtensions.ToAnalysisCredentials(credentials), description);
                    if (String.IsNullOrEmpty(data))
                        throw new MessageException(SR.AnalysisDescriptionNotFound(description));
                }
                catch (MessageException)
                {
                    throw;
                }
                catch (FaultException ex)
                {
                    if (!SoapExceptionHelper.TryGetEmbeddedException(ex, out var exception))
                    {
                        exception = ex;
                    }

                    throw new MessageException(SR.GeneralConnectionError, exception);
                }
                catch (Exception ex)
                {
                    throw new MessageException(SR.GeneralConnectionError, ex);
                }

                // The reply holds both ids: its first two characters are the system id and the
                // rest is the analysis id, so the reply "XY0042" gives system "XY" and analysis
                // "0042".
                var systemId = data.Substring(0, 2);
                var analysisId = data.Substring(2);

                return new AnalysisFile(environmentId, systemId, analysisId, description, settings);
            }
        }

        /// <summary>
        /// Throws a MessageException when the analysis metadata says a client handler is needed. It
        /// uses its own connection, and service errors are not wrapped here.
        /// </summary>
        public void ValidateNoHandler()
        {
            var credentials = _settings.GetProfitCredentials();

            using (var client = AnalysisClientConnection.Open(_settings))
            {
                var reply = client.Client.ReadAnalysisMetaData(ProxyExtensions.ToAnalysisCredentials(credentials),
                    _analysisId, false, String.Empty);

                if (reply.NeedsClientHandler)
                {
                    throw new MessageException(SR.CanNotStartAnalysisWithHandler);
                }
            }
        }

        /// <summary>
        /// FileMode.CreateNew never overwrites an existing file. When the name is taken, numbered
        /// names are tried in turn: if "Sales.xlsb" exists, then "Sales_1.xlsb", then
        /// "Sales_2.xlsb", and so on. An IOException raised while the file does not exist is
        /// rethrown, and an unknown format throws before any file is created.
        /// </summary>
        private static Stream CreateFileStream(string path, string description, AnalysisFileFormat fileFormat, out string filePath)
        {
            var validFileName = PathHelper.GetValidFileName(description, _invalidFileNameCharacters);
            var fileExtension = "." + AnalysisClientConstants.GetFileFormatExtensions(fileFormat);
            var filePathWithoutExtension = Path.Combine(path, validFileName);
            filePath = filePathWithoutExtension + fileExtension;

            var tryCount = 0;
            while (true)
            {
                try
                {
                    return new FileStream(filePath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                }
                catch (IOException)
                {
                    // This exception indicates a non-unique filename, so continue to try with a new filename
                    if (File.Exists(filePath))
                    {
                        tryCount++;
                        filePath = filePathWithoutExtension + "_" + tryCount + fileExtension;
                        continue;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Each read asks for data starting at the number of bytes already written, so a 300-byte
        /// file served as 128, 128 and 44 bytes is requested at offsets 0, 128 and 256. A reported
        /// size of zero produces an empty file without any read.
        /// </summary>
        private string DownloadInternal(string downloadPath)
        {
            var credentials = _settings.GetProfitCredentials();

            using (var client = AnalysisClientConnection.Open(_settings))
            {
                var request = new AnalysisReadRequest()
                {
                    FileInfo = client.Client.PrepareReadAnalysisFile(ProxyExtensions.ToAnalysisCredentials(credentials), _systemId, _analysisId),
                    SystemId = _systemId,
                    AnalysisId = _analysisId
                };

                var fileSize = request.FileInfo.Size;
                long bytesWritten = 0;

                using (var fs = CreateFileStream(downloadPath, _description, (AnalysisFileFormat)request.FileInfo.FileFormat, out string filePath))
                {
                    while (bytesWritten < request.FileInfo.Size)
                    {
                        var bytes = client.Client.ReadAnalysisFile(ProxyExtensions.ToAnalysisCredentials(credentials), request, bytesWritten);
                        var count = bytes != null ? bytes.Length : 0;

                        // A null or empty chunk before the reported size is reached aborts the
                        // download instead of looping forever on the same offset.
                        if (count == 0)
                        {
                            throw new Exception("Failed to retrieve data.");
                        }

                        fs.Write(bytes, 0, count);
                        bytesWritten += count;

                        if (Downloading != null)
                        {
                            Downloading(this, new AnalysisFileDownloadingEventArgs(fileSize, bytesWritten));
                        }
                    }

                    return filePath;
                }
            }
        }

        private static EnvironmentSetting GetEnvironmentSettings(string environmentId)
        {
            var result = SettingsManager.Instance.PccSettings.GetEnvironmentSetting(environmentId);
            if (result == null)
                throw new Exception("Failed to get PCC settings for environment: " + environmentId);

            return result;
        }

        public event EventHandler<AnalysisFileDownloadingEventArgs> Downloading;

        #region Properties

        public string AnalysisId
        {
            get { return _analysisId; }
        }

        public string DownloadFilePath
        {
            get { return _downloadFilePath; }
        }

        public string EnvironmentId
        {
            get { return _environmentId; }
        }

        public string SystemId
        {
            get { return _systemId; }
        }

        #endregion
    }
}
