using Jalrator.OSCServiceReference;
using System;
using System.ServiceModel;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Implementation of the SocialConnector web service.
    /// </summary>
    public class SocialClient
    {
        /// <summary>
        /// Provides the service URL and the user token for every social call.
        /// </summary>
        private readonly EnvironmentSetting _environmentSetting;

        /// <summary>
        /// Initializes a new instance of the <see cref="SocialClient" /> class.
        /// </summary>
        /// <param name="environmentSetting">The environment setting.</param>
        public SocialClient(EnvironmentSetting environmentSetting)
        {
            this._environmentSetting = environmentSetting;
        }

        /// <summary>
        /// Creates a contact link.
        /// </summary>
        /// <param name="contactEmailAddresses">The contact email addresses.</param>
        public void CreateContactLink(string contactEmailAddresses)
        {
            // The addresses string is passed to the service unchanged.
            ExecuteUsingConnection(connection => connection.Client.CreateContactLink("", "", "", contactEmailAddresses, this._environmentSetting.UserToken));
        }

        /// <summary>
        /// Gets all contacts.
        /// </summary>
        /// <returns>An XML string containing all contacts.</returns>
        public string GetAllContacts()
        {
            return ExecuteUsingConnection(connection => connection.Client.GetAllContacts("", "", "", this._environmentSetting.UserToken));
        }

        /// <summary>
        /// Gets the contacts matching the emailHashXML.
        /// </summary>
        /// <param name="emailHashesXML">An XML string containing emailaddresses and their hashes matching the format:
        /// XSD encoded:
        /// <xsd:element name="Hashes" minOccurs="0" maxOccurs="unbounded">
        ///     <xsd:complexType>
        ///         <xsd:attribute name="Hash" type="xsd:string" />
        ///         <xsd:attribute name="Email" type="xsd:string" />
        ///     </xsd:complexType>
        /// </xsd:element>
        /// e.g. &lt;Hashes Hash="hash1" Email="email1@mail.example"/&gt;&lt;Hashes Hash="hash2" Email="email2@mail.example"/&gt;.
        /// </param>
        /// <returns>An XML string containing all contacts.</returns>
        public string GetSomeContacts(string emailHashesXML)
        {
            // The hashes XML is passed through unparsed; its format is up to the service.
            return ExecuteUsingConnection(connection => connection.Client.GetSomeContacts("", "", "", emailHashesXML, this._environmentSetting.UserToken));
        }

        /// <summary>
        /// Return version number
        /// </summary>
        public string GetVersion()
        {
            return ExecuteUsingConnection(connection => connection.Client.GetVersion("", "", "", this._environmentSetting.UserToken));
        }

        /// <summary>
        /// Refreshes the hashes.
        /// </summary>
        public void RefreshHashes()
        {
            ExecuteUsingConnection(connection => connection.Client.RefreshHashes("", "", "", this._environmentSetting.UserToken));
        }

        /// <summary>
        /// Removes a contact link.
        /// </summary>
        /// <param name="id">The id of the contact link.</param>
        public void RemoveContactLink(string id)
        {
            ExecuteUsingConnection(connection => connection.Client.RemoveContactLink("", "", "", id, this._environmentSetting.UserToken));
        }

        /// <summary>
        /// Lets void calls share the error handling of the generic overload.
        /// </summary>
        private void ExecuteUsingConnection(Action<OSCConnection> action)
        {
            ExecuteUsingConnection(c =>
            {
                action(c);
                return default(object);
            });
        }

        /// <summary>
        /// Unlike OSCClient, nothing is thrown to the caller. Failures are logged, non-fault errors
        /// are also shown to the user, and the caller gets default(T), which is null for the string
        /// methods. There is no retry on socket errors.
        /// </summary>
        private T ExecuteUsingConnection<T>(Func<OSCConnection, T> func)
        {
            Exception e = null;
            try
            {
                using (var connection = this.OpenConnection())
                {
                    return func(connection);
                }
            }

            catch (FaultException ex)
            {
                // A fault's embedded exception, when present, is the one that gets logged.
                if (!SoapExceptionHelper.TryGetEmbeddedException(ex, out e))
                {
                    e = ex;
                }
            }
            catch (Exception ex)
            {
                // MessageBox.Show is modal, so this call blocks the calling thread until the user
                // closes the box.
                MessageBox.Show(ex.Message);
                e = ex;
            }

            if (e != null)
            {
                WriteLog.WriteErrorLog(SR.CommunicationError, e);
            }

            return default(T);
        }

        private OSCConnection OpenConnection()
        {
            // A missing URL is only logged; Open is still attempted, and any error it raises lands
            // in the caller's catch blocks.
            if (string.IsNullOrEmpty(this._environmentSetting.WebServiceUrl))
            {
                WriteLog.WriteErrorLog(SR.NoWebserviceUrl);
            }

            return OSCConnection.Open(this._environmentSetting);
        }
    }
}
