using System;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using Jalrator.OSCServiceReference;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Implementation of the OSCConnector web service.
    /// </summary>
    public class OSCClient : IDisposable
    {
        #region Fields

        /// <summary>
        /// Supplies the service URL that every call checks and the user token used when no document
        /// token is given.
        /// </summary>
        private readonly EnvironmentSetting _environmentSetting;

        /// <summary>
        /// Retry counter.
        /// </summary>
        private int _try;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="OSCClient" /> class.
        /// </summary>
        /// <param name="environmentSetting">The environment settings.</param>
        public OSCClient(EnvironmentSetting environmentSetting)
        {
            // Only stored here; each call reads the current values, so later changes to the
            // settings object apply to later calls.
            _environmentSetting = environmentSetting;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the instance.
        /// </summary>
        /// <param name="disposing">Value indicating wether or not the instance is being disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Destructs an instance of the <see cref="OSCClient"/> class.
        /// </summary>
        ~OSCClient()
        {
            Dispose(false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deletes the chunked file specified by <paramref name="chunkedFileId"/>.
        /// </summary>
        /// <param name="chunkedFileId">The id of the chunked file.</param>
        /// <param name="documentToken">The token.</param>
        public void DeleteChunkedFile(string chunkedFileId, string documentToken = null)
        {
            // Null or empty documentToken falls back to the user token, as in the other chunk
            // calls.
            ExecuteUsingConnection(connection => connection.Client.DeleteChunkedFile("", "", "", GetEffectiveDocumentToken(documentToken), chunkedFileId));
        }

        /// <summary>
        /// Finishes the chunked file specified by <paramref name="chunkedFileId"/>.
        /// </summary>
        /// <param name="chunkedFileId">The id of the chunked file.</param>
        /// <param name="documentToken">The token.</param>
        public void FinishChunkedFile(string chunkedFileId, string documentToken = null)
        {
            ExecuteUsingConnection(connection => connection.Client.FinishChunkedFile("", "", "", GetEffectiveDocumentToken(documentToken), chunkedFileId));
        }

        /// <summary>
        /// Finishes the file upload specified by <paramref name="chunkedFileId"/>.
        /// </summary>
        /// <param name="chunkedFileId">The id of the chunked file.</param>
        /// <param name="fileName">The file name of the uploaded file.</param>
        /// <param name="documentToken">The token.</param>
        /// <returns>The fileId returned by the web service.</returns>
        public string FinishFileUpload(string chunkedFileId, string fileName, string documentToken = null)
        {
            // Returns the file id issued by the service for the finished upload.
            return ExecuteUsingConnection(connection => connection.Client.FinishFileUpload("", "", "", chunkedFileId, fileName, GetEffectiveDocumentToken(documentToken)));
        }

        /// <summary>
        /// Creates a notificationHub ticket.
        /// </summary>
        /// <param name="deviceKey">The generated device specific key.</param>
        public string GetNotificationHubTicket(string deviceKey)
        {
            return ExecuteUsingConnection(connection => connection.Client.GetNotificationHubTicket(_environmentSetting.UserToken, deviceKey));
        }

        /// <summary>
        /// Gets the subject types.
        /// </summary>
        public string GetSubjectTypes()
        {
            return ExecuteUsingConnection(connection => connection.Client.GetSubjectTypes("", "", "", _environmentSetting.UserToken));
        }

        /// <summary>
        /// Removes the chunked file specified by <paramref name="chunkedFileId"/>.
        /// </summary>
        /// <param name="securityToken">The security token.</param>
        /// <param name="chunkedFileId">The id of the chunked file.</param>
        /// <param name="fileType">The type of the file.</param>
        /// <param name="systemId">The system id.</param>
        /// <param name="fileId">The file id.</param>
        /// <param name="containsSensitiveData">Whether the file contains is sensitive data.</param>
        public void SaveAndCleanupChunkedFile(string securityToken, string chunkedFileId, string fileType, string systemId, string fileId, bool containsSensitiveData)
        {
            // The security token is passed through the same fallback, so null or empty means the
            // user token.
            ExecuteUsingConnection(connection => connection.Client.SaveAndCleanupChunkedFile(GetEffectiveDocumentToken(securityToken), chunkedFileId, fileType, systemId, fileId, containsSensitiveData));
        }

        /// <summary>
        /// Sends the subject to CRM.
        /// </summary>
        /// <param name="fileId">The file id.</param>
        /// <param name="filename">The filename.</param>
        /// <param name="subjectTypeId">The subject type id.</param>
        /// <param name="subjectPropsXml">The subject props XML.</param>
        /// <param name="documentToken">The token.</param>
        /// <returns>The subjectId returned by the web service.</returns>
        public object SendSubject(string fileId, string filename, long subjectTypeId, string subjectPropsXml, string documentToken)
        {
            return ExecuteUsingConnection(connection => connection.Client.SendSubject(fileId, filename, subjectTypeId, subjectPropsXml, GetEffectiveDocumentToken(documentToken)));
        }

        /// <summary>
        /// Tests the connection to the server.
        /// </summary>
        /// <returns>Version string of the server.</returns>
        public string TestConnection()
        {
            return ExecuteUsingConnection(connection => connection.Client.GetVersion("", "", "", _environmentSetting.UserToken));
        }

        /// <summary>
        /// Updates the specified fiscal report.
        /// </summary>
        /// <param name="chunkedFileId">The chunked file id.</param>
        /// <param name="fiscalReportGuid">The fiscal report GUID.</param>
        /// <param name="documentToken">The document token.</param>
        /// <param name="close">Deprecated parameter. Do not use.</param>
        /// <param name="save">Deprecated parameter. Do not use.</param>
        public void UpdateFiscalReport(string chunkedFileId, string fiscalReportGuid, string documentToken, bool close, bool save)
        {
            // The document token is passed as given, with no fallback to the user token; close and
            // save are still forwarded to the service.
            ExecuteUsingConnection(connection => connection.Client.UpdateFiscalReport(documentToken, chunkedFileId, fiscalReportGuid, close, save));
        }

        /// <summary>
        /// Updates the subject attachment.
        /// </summary>
        /// <param name="subjectId">The subject id.</param>
        /// <param name="oldFileId">The old file id.</param>
        /// <param name="newFileId">The new file id.</param>
        /// <param name="documentToken">The document token.</param>
        public void UpdateSubjectAttachment(int subjectId, string oldFileId, string newFileId, string documentToken)
        {
            // No fallback either: documentToken reaches the service exactly as given.
            ExecuteUsingConnection(connection => connection.Client.UpdateSubjectAttachment(subjectId, oldFileId, newFileId, documentToken));
        }

        /// <summary>
        /// Uploads chunk data to the server for the specified chunked file id, at the specified position.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="chunkedFileId">The id of the chunked file.</param>
        /// <param name="chunkSeqNo">The chunk Sequence number.</param>
        /// <param name="documentToken">The token.</param>
        public void UploadChunk(byte[] data, string chunkedFileId, int chunkSeqNo, string documentToken = null)
        {
            // ChunkedFileUploader numbers chunks from 1, not 0.
            ExecuteUsingConnection(connection => connection.Client.UploadChunk(data, chunkedFileId, chunkSeqNo, GetEffectiveDocumentToken(documentToken)));
        }

        /// <summary>
        /// Uploads the file.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="documentToken">The token.</param>
        public string UploadFile(byte[] data, string fileName, string documentToken = null)
        {
            return ExecuteUsingConnection(connection => connection.Client.UploadFile("", "", "", data, fileName, GetEffectiveDocumentToken(documentToken)));
        }

        /// <summary>
        /// Uploads a file in chunks.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        /// <param name="chunkCount">The number of chunks.</param>
        /// <param name="documentToken">The token.</param>
        public string UploadFileInChunks(string fileName, int chunkCount, string documentToken = null)
        {
            return ExecuteUsingConnection(connection => connection.Client.UploadFileInChunks("", "", "", GetEffectiveDocumentToken(documentToken), fileName, chunkCount));
        }

        /// <summary>
        /// Validates the url, and optionally start a session.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="startSession">if set to <c>true</c> [start session].</param>
        public string ValidateInSiteUrl(string url, bool startSession)
        {
            return ExecuteUsingConnection(connection => connection.Client.ValidateInSiteUrl("", "", "", url, startSession, _environmentSetting.UserToken));
        }

        /// <summary>
        /// Validates the version strings.
        /// </summary>
        public void ValidateVersion(string contextId, bool isUnattended)
        {
            // Stays null when no context is registered for contextId, so the server then receives
            // no client assembly list.
            Jalrator.OSCServiceReference.AssemblyVersionInfo[] clientInfoProxies = null;
            if (VersionValidation.TryGetContext(contextId, out var context))
            {
                var clientInfos = AssemblyVersioning.GetAssemblyVersions(context.ClientInfos);
                // Maps each entry onto the proxy type that the service contract takes.
                clientInfoProxies = clientInfos.Select(i => new Jalrator.OSCServiceReference.AssemblyVersionInfo {AssemblyName = i.AssemblyName, Version = i.Version}).ToArray();
            }

            var result = ExecuteUsingConnection(connection => connection.Client.ValidateVersion(contextId, clientInfoProxies));
            // Error status stops the caller; the server's detail text travels in Data["Detail"].
            if (result.Status == VersionValidation.ValidationStatusError)
            {
                throw new ApplicationException(SR.PccNewVersionError) {Data = { {"Detail", result.Detail} } };
            }

            if (result.Status == VersionValidation.ValidationStatusWarning)
            {
                // A warning is thrown and caught at once so that it goes through the common
                // handler with a real stack trace without stopping the caller.
                try
                {
                    throw new ApplicationException(SR.PccNewVersionWarning) { Data = { { "Detail", result.Detail } } };
                }
                catch (Exception ex)
                {
                    ExceptionHandler.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Lets void calls share the open, retry and error wrapping of the generic overload; the
        /// null result is discarded.
        /// </summary>
        private void ExecuteUsingConnection(Action<OSCConnection> action)
        {
            ExecuteUsingConnection(c =>
                                   {
                                       action(c);
                                       return (object)null;
                                   });
        }

        /// <summary>
        /// Opens a fresh connection for each call and disposes it after the call. Socket failures
        /// get one retry with reinitialized sockets, while the _try budget is shared by every call
        /// on this instance. An exception raised during the retry leaves this method as it is,
        /// without the PccBaseException wrapper.
        /// </summary>
        private T ExecuteUsingConnection<T>(Func<OSCConnection, T> func)
        {
            Exception e;
            try
            {
                using (var connection = OpenConnection())
                {
                    return func(connection);
                }
            }

            catch (SocketException ex)
            {
                // _try values 0 to 5 allow a retry, so one instance retries at most six times over
                // its lifetime.
                if (_try <= 5)
                {
                    _try++;
                    WSAinterop.SocketInitialize();
                    using (var connection = OpenConnection())
                    {
                        return func(connection);
                    }
                }
                e = ex;
            }
            catch (FaultException ex)
            {
                // When the fault carries an embedded exception, that exception is wrapped instead
                // of the fault. Otherwise the PCC-specific handler runs first and may throw on its
                // own.
                if (!SoapExceptionHelper.TryGetEmbeddedException(ex, out e))
                {
                    PccExceptionHelper.HandleEmbeddedPccException(ex);
                    e = ex;
                }
            }
            catch (Exception ex)
            {
                if (_try <= 5)
                {
                    _try++;
                    // Only a SocketException found somewhere in the chain leads to a retry, but
                    // _try has already been incremented for every exception.
                    if (ex.FindInnerException<SocketException>() != null)
                    {
                        WSAinterop.SocketInitialize();
                        using (var connection = OpenConnection())
                        {
                            return func(connection);
                        }
                    }
                }
                e = ex;
            }

            // Every recorded failure reaches the caller as a CommunicationError PccBaseException.
            // default(T) is only reached when no exception was recorded.
            if (e != null)
            {
                throw new PccBaseException(SR.CommunicationError, e);
            }

            return default(T);
        }

        private string GetEffectiveDocumentToken(string documentToken)
        {
            // Null and empty both mean "use the user token".
            return !string.IsNullOrEmpty(documentToken) ? documentToken : _environmentSetting.UserToken;
        }

        private OSCConnection OpenConnection()
        {
            // Fails before any binding is built when no URL is configured.
            if (string.IsNullOrEmpty(_environmentSetting.WebServiceUrl))
            {
                throw new PccBaseException(SR.NoWebserviceUrl);
            }

            return OSCConnection.Open(_environmentSetting);
        }

        #endregion
    }
}
