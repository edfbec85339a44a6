/*
 * Calls the document generation web service for the Office client. Each public operation opens a
 * new connection through DocGenClientConnection, sends credentials built for that call by
 * GetProfitCredentials, disposes the connection and returns the service result.
 * ExecuteUsingConnectionResult wraps every failure, including a missing service URL, in a
 * MessageException with the general connection error text. For a SOAP fault it first tries to
 * unwrap an embedded exception.
 */
using Jalrator.DocGenServiceReference;


using System;
using System.ServiceModel;

using ProfitCredentials = Jalrator.Profit.Office.Client.ProfitCredentials;
using SR = Jalrator.Profit.Office.Client.SR;

namespace Jalrator.Profit.Office.DocGen.Client
{
    public class DocGenClient
    {
        private Profit.Office.Client.EnvironmentSetting _environmentSettings;
        private string _securityToken;

        /// <summary>
        /// An empty or null token selects the environment's own credentials on each call.
        /// </summary>
        public DocGenClient(string securityToken, Profit.Office.Client.EnvironmentSetting environmentSettings)
        {
            _securityToken = securityToken;
            _environmentSettings = environmentSettings;
        }

        public byte[] GeneratePreview(string documentId, byte[] data)
        {
            // GetProfitCredentials runs inside the lambda after the connection has opened, so
            // credentials are rebuilt for every request.
            return ExecuteUsingConnectionResult(c => c.Client.GeneratePreview(GetProfitCredentials(), documentId, data));
        }

        public byte[] GetDocumentDefinitionData(string documentId)
        {
            return ExecuteUsingConnectionResult(c => c.Client.GetDocumentDefinitionData(GetProfitCredentials(), documentId));
        }

        public bool IsLockedAndAuthorizedDocument(string documentId, bool isEditMode)
        {
            return ExecuteUsingConnectionResult(c => c.Client.IsLockedAndAuthorizedDocument(GetProfitCredentials(), documentId, isEditMode));
        }

        public void ReleaseEditLock(string documentId)
        {
            ExecuteUsingConnection(c => c.Client.ReleaseEditLock(GetProfitCredentials(), documentId));
        }

        public bool SaveDocument(string documentId, byte[] data)
        {
            return ExecuteUsingConnectionResult(c => c.Client.SaveDocument(GetProfitCredentials(), documentId, data));
        }

        private void ExecuteUsingConnection(Action<DocGenClientConnection> action)
        {
            // Adapts a void call to the generic path, and the returned null is discarded.
            ExecuteUsingConnectionResult<object>(c => { action(c); return null; });
        }

        private T ExecuteUsingConnectionResult<T>(Func<DocGenClientConnection, T> func)
        {
            Exception innException = null;

            try
            {
                // The using block disposes the connection when func returns or throws, before
                // either catch runs.
                using (var connection = OpenConnection())
                {
                    return func(connection);
                }
            }
            catch (FaultException ex)
            {
                // When no embedded exception is found, the fault itself becomes the inner
                // exception.
                if (!SoapExceptionHelper.TryGetEmbeddedException(ex, out innException))
                {
                    innException = ex;
                }
            }
            catch (Exception ex)
            {
                innException = ex;
            }

            if (innException != null)
            {
                throw new MessageException(SR.GeneralConnectionError, innException);
            }

            // Reached only when a caught fault leaves innException null, which happens only if
            // TryGetEmbeddedException returns true with a null out value. The caller then gets
            // default(T), such as false or null.
            return default(T);
        }

        private Jalrator.DocGenServiceReference.ProfitCredentials GetProfitCredentials()
        {
            ProfitCredentials profitCredentials;
            // Without a token, the credentials stored in the environment settings are used. With a
            // token, only the environment id and the token are set, and user name and password are
            // not assigned here.
            if (string.IsNullOrEmpty(_securityToken))
            {
                profitCredentials = _environmentSettings.GetProfitCredentials();
            }
            else
            {
                profitCredentials = new ProfitCredentials
                {
                    EnvironmentName = _environmentSettings.EnvironmentId,
                    SecurityToken = _securityToken
                };
            }

            return new Jalrator.DocGenServiceReference.ProfitCredentials
            {
                EnvironmentName = profitCredentials.EnvironmentName,
                Password = profitCredentials.Password,
                SecurityToken = profitCredentials.SecurityToken,
                UserName = profitCredentials.UserName
            };
        }

        private DocGenClientConnection OpenConnection()
        {
            // Rejects both null and empty URLs before creating a connection. Because this runs
            // inside the try, this MessageException becomes the inner exception of the general
            // one.
            if (string.IsNullOrEmpty(_environmentSettings.WebServiceUrl))
            {
                throw new MessageException(SR.NoWebservicesUrlSpecified);
            }

            return DocGenClientConnection.Open(_environmentSettings);
        }
    }
}
