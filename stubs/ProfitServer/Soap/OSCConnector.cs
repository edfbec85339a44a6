// Stand-in for the Profit OSCConnector service: uploads (whole and chunked), subjects and their
// attachments, fiscal reports, subject types, version information and validation, the InSite
// URL check, notification hub tickets and the contact links, all on the data folder.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Linq;
using Jalrator.OSCServiceReference;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jalrator.ProfitServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class OSCConnector : OSCConnectorSoap
    {
        private const string ServiceVersion = "2";
        private const string OSCVersion = "4";

        private readonly DataStore _store;

        public OSCConnector(DataStore store)
        {
            _store = store;
        }

        private string User(string token) => Services.User(_store, token);

        #region uploads

        public UploadFileResponse UploadFile(UploadFileRequest request)
        {
            var body = request.Body;
            User(body.userToken);
            var fileId = _store.StoreUpload(body.data ?? new byte[0], body.fileName);
            return new UploadFileResponse { Body = new UploadFileResponseBody { UploadFileResult = fileId } };
        }

        public UploadFileInChunksResponse UploadFileInChunks(UploadFileInChunksRequest request)
        {
            var body = request.Body;
            var id = _store.CreateChunkedFile(body.fileName, body.chunkCount, User(body.userToken));
            return new UploadFileInChunksResponse { Body = new UploadFileInChunksResponseBody { UploadFileInChunksResult = id } };
        }

        public UploadChunkResponse UploadChunk(UploadChunkRequest request)
        {
            var body = request.Body;
            User(body.securityToken);
            _store.WriteChunk(body.chunkedFileId, body.chunkSeqNo, body.data);
            return new UploadChunkResponse { Body = new UploadChunkResponseBody() };
        }

        public FinishChunkedFileResponse FinishChunkedFile(FinishChunkedFileRequest request)
        {
            var body = request.Body;
            User(body.userToken);
            _store.AssembleChunkedFile(body.chunkedFileId);
            return new FinishChunkedFileResponse { Body = new FinishChunkedFileResponseBody() };
        }

        public FinishFileUploadResponse FinishFileUpload(FinishFileUploadRequest request)
        {
            var body = request.Body;
            User(body.userToken);
            var fileId = _store.FinishFileUpload(body.chunkedFileId, body.fileName);
            return new FinishFileUploadResponse { Body = new FinishFileUploadResponseBody { FinishFileUploadResult = fileId } };
        }

        public DeleteChunkedFileResponse DeleteChunkedFile(DeleteChunkedFileRequest request)
        {
            var body = request.Body;
            User(body.userToken);
            _store.DeleteChunkedFile(body.chunkedFileId);
            return new DeleteChunkedFileResponse { Body = new DeleteChunkedFileResponseBody() };
        }

        /// <summary>
        /// Joins the chunks and stores the result as the file of an analysis or document (the
        /// user must hold its edit lock), or under files/{fileType}/{fileId}; then drops the chunks.
        /// </summary>
        public SaveAndCleanupChunkedFileResponse SaveAndCleanupChunkedFile(SaveAndCleanupChunkedFileRequest request)
        {
            var body = request.Body;
            var user = User(body.securityToken);
            var content = File.ReadAllBytes(_store.AssembleChunkedFile(body.chunkedFileId));
            var fileName = _store.ChunkedFileName(body.chunkedFileId);
            if (body.fileType == "Analysis")
            {
                new AnalysisService(_store).SaveAnalysisFile(user, body.systemId, body.fileId, content, body.containsSensitiveData);
            }
            else if (body.fileType == "DocGen")
            {
                new DocGenService(_store).SaveTemplate(user, body.fileId, content);
            }
            else
            {
                _store.StoreFile(body.fileType, body.fileId, fileName, content);
            }

            _store.DeleteChunkedFile(body.chunkedFileId);
            return new SaveAndCleanupChunkedFileResponse { Body = new SaveAndCleanupChunkedFileResponseBody() };
        }

        #endregion

        #region subjects and fiscal reports

        public SendSubjectResponse SendSubject(SendSubjectRequest request)
        {
            var body = request.Body;
            var user = User(body.userToken);
            if (_store.GetUpload(body.fileId) == null)
            {
                throw new ProfitException("Unknown file " + body.fileId + ".");
            }

            var id = _store.CreateSubject(body.subjectTypeId, body.fileId, body.filename, body.subjectPropsXml, user);
            return new SendSubjectResponse { Body = new SendSubjectResponseBody { SendSubjectResult = id.ToString() } };
        }

        public UpdateSubjectAttachmentResponse UpdateSubjectAttachment(UpdateSubjectAttachmentRequest request)
        {
            var body = request.Body;
            User(body.userToken);
            _store.UpdateSubjectAttachment(body.subjectId, body.oldFileId, body.newFileId);
            return new UpdateSubjectAttachmentResponse { Body = new UpdateSubjectAttachmentResponseBody() };
        }

        /// <summary>
        /// Stores the finished chunked file (or an upload of that id) as the fiscal report under
        /// files/fiscalreport/{reportGuid}/.
        /// </summary>
        public UpdateFiscalReportResponse UpdateFiscalReport(UpdateFiscalReportRequest request)
        {
            var body = request.Body;
            var user = User(body.userToken);
            var upload = body.save ? _store.GetUpload(body.chunkedFileId) : null;
            if (upload != null)
            {
                _store.StoreFile("fiscalreport", body.reportGuid, Path.GetFileName(upload), File.ReadAllBytes(upload));
            }
            else if (body.save)
            {
                _store.StoreFile("fiscalreport", body.reportGuid, _store.ChunkedFileName(body.chunkedFileId), _store.ChunkedFileContent(body.chunkedFileId));
                _store.DeleteChunkedFile(body.chunkedFileId);
            }

            // Closing the report ends the user's edit lock on it.
            if (body.close)
            {
                _store.ReleaseLock("fiscalreport:" + body.reportGuid, user);
            }

            return new UpdateFiscalReportResponse { Body = new UpdateFiscalReportResponseBody() };
        }

        /// <summary>Dossier item types with their profiles; urls under the environment's InSite site.</summary>
        public GetSubjectTypesResponse GetSubjectTypes(GetSubjectTypesRequest request)
        {
            User(request.Body.userToken);
            var xml = new XElement("SubjectTypes",
                _store.SubjectTypes.Select(t => new XElement("Dossieritem",
                    new XAttribute("id", (string)t["Id"]),
                    new XAttribute("url", _store.InsiteUrl + (string)t["Path"]),
                    new XAttribute("orgPerAllowed", (bool?)t["OrgPerAllowed"] ?? true ? "true" : "false"),
                    new XElement("Name", (string)t["Name"]),
                    (t["Profiles"] ?? new JArray()).Select(p => new XElement("Profiles",
                        new XAttribute("id", (string)p["Id"]),
                        new XAttribute("url", _store.InsiteUrl + (string)p["Path"]),
                        (string)p["Name"])))));
            return new GetSubjectTypesResponse { Body = new GetSubjectTypesResponseBody { GetSubjectTypesResult = xml.ToString() } };
        }

        #endregion

        #region versions and connection

        /// <summary>Service and Profit version; an unknown token gives an Error text instead of a fault.</summary>
        public GetVersionResponse GetVersion(GetVersionRequest request)
        {
            var environment = _store.Environment;
            var error = _store.UserOfToken(request.Body.userToken) == null ? "Login not found" : "";
            var xml = new XElement("Version",
                new XElement("ServiceVersion", ServiceVersion),
                new XElement("OSCVersion", OSCVersion),
                new XElement("ProfitVersion", (string)environment["ProfitVersion"]),
                new XElement("ProfitSubVersion", (string)environment["ProfitSubVersion"]),
                new XElement("ProfitBuild", (string)environment["ProfitBuild"]),
                new XElement("ProfitUpdate", (string)environment["ProfitUpdate"]),
                new XElement("Error", error));
            return new GetVersionResponse { Body = new GetVersionResponseBody { GetVersionResult = xml.ToString() } };
        }

        /// <summary>
        /// Checks the client's assembly versions against versions.json: per context a list of
        /// {AssemblyName, MinimumVersion, Status, Detail}; the worst status of the rules broken wins.
        /// </summary>
        public ValidateVersionResponse ValidateVersion(ValidateVersionRequest request)
        {
            var body = request.Body;
            var rules = _store.ReadJson("versions.json")[body.contextId ?? ""] as JArray ?? new JArray();
            var broken = rules.Where(rule =>
            {
                var client = (body.clientInfos ?? new AssemblyVersionInfo[0]).FirstOrDefault(i => string.Equals(i.AssemblyName, (string)rule["AssemblyName"], StringComparison.OrdinalIgnoreCase));
                return client != null && Version.TryParse(client.Version, out var version) && version < Version.Parse((string)rule["MinimumVersion"]);
            }).ToList();
            var status = broken.Any(r => (string)r["Status"] == "Error") ? "Error" : broken.Any() ? "Warning" : "Ok";
            var detail = string.Join(Environment.NewLine, broken.Select(r => (string)r["Detail"] ?? $"{r["AssemblyName"]} {r["MinimumVersion"]}"));
            return new ValidateVersionResponse { Body = new ValidateVersionResponseBody { ValidateVersionResult = new VersionValidationResult { Status = status, Detail = detail } } };
        }

        public ValidateInSiteUrlResponse ValidateInSiteUrl(ValidateInSiteUrlRequest request)
        {
            var body = request.Body;
            User(body.userToken);
            var valid = body.url != null && (body.url.TrimEnd('/') + "/").StartsWith(_store.InsiteUrl, StringComparison.OrdinalIgnoreCase);
            var xml = new XElement("Result", new XElement("UrlValid", valid ? "true" : "false"));
            return new ValidateInSiteUrlResponse { Body = new ValidateInSiteUrlResponseBody { ValidateInSiteUrlResult = xml.ToString() } };
        }

        /// <summary>The hub endpoint and a signed token for the user, as XML endpointurl + token (JSON).</summary>
        public GetNotificationHubTicketResponse GetNotificationHubTicket(GetNotificationHubTicketRequest request)
        {
            var body = request.Body;
            var token = _store.HubTickets.Create(User(body.userToken));
            var xml = new XElement("NotificationHubTicket",
                new XElement("endpointurl", _store.HubEndpointUrl ?? ""),
                new XElement("token", JsonConvert.SerializeObject(token)));
            return new GetNotificationHubTicketResponse { Body = new GetNotificationHubTicketResponseBody { GetNotificationHubTicketResult = xml.ToString() } };
        }

        #endregion

        #region contacts

        // contacts.json: {"Contacts": [{"Id", "Name", "Email"}], "Links": {"<user>": ["<contact id>"]}}

        public GetAllContactsResponse GetAllContacts(GetAllContactsRequest request)
        {
            User(request.Body.userToken);
            var xml = ContactsXml(Contacts().Select(c => (JObject)c));
            return new GetAllContactsResponse { Body = new GetAllContactsResponseBody { GetAllContactsResult = xml } };
        }

        /// <summary>Contacts for the e-mail addresses (separated by ; or ,).</summary>
        public GetBasicContactsResponse GetBasicContacts(GetBasicContactsRequest request)
        {
            User(request.Body.userToken);
            var addresses = (request.Body.emailAddresses ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim());
            var xml = ContactsXml(ContactsByEmail(addresses));
            return new GetBasicContactsResponse { Body = new GetBasicContactsResponseBody { GetBasicContactsResult = xml } };
        }

        /// <summary>Contacts for &lt;Hashes Hash="" Email=""/&gt; elements whose hash matches the address.</summary>
        public GetSomeContactsResponse GetSomeContacts(GetSomeContactsRequest request)
        {
            User(request.Body.userToken);
            var hashes = XElement.Parse("<r>" + request.Body.emailHashesXML + "</r>").Elements("Hashes")
                .Where(h => (string)h.Attribute("Hash") == EmailHash((string)h.Attribute("Email")))
                .Select(h => (string)h.Attribute("Email"));
            var xml = ContactsXml(ContactsByEmail(hashes));
            return new GetSomeContactsResponse { Body = new GetSomeContactsResponseBody { GetSomeContactsResult = xml } };
        }

        public CreateContactLinkResponse CreateContactLink(CreateContactLinkRequest request)
        {
            var user = User(request.Body.userToken);
            var addresses = (request.Body.contactEmailAddresses ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim());
            ChangeLinks(user, links =>
            {
                foreach (var contact in ContactsByEmail(addresses).Where(c => !links.Any(l => (string)l == (string)c["Id"])))
                {
                    links.Add((string)contact["Id"]);
                }
            });
            return new CreateContactLinkResponse { Body = new CreateContactLinkResponseBody() };
        }

        public RemoveContactLinkResponse RemoveContactLink(RemoveContactLinkRequest request)
        {
            var user = User(request.Body.userToken);
            ChangeLinks(user, links => links.Where(l => (string)l == request.Body.id).ToList().ForEach(l => l.Remove()));
            return new RemoveContactLinkResponse { Body = new RemoveContactLinkResponseBody() };
        }

        /// <summary>Writes each contact's e-mail hash (MD5 of the lower-case address) into contacts.json.</summary>
        public RefreshHashesResponse RefreshHashes(RefreshHashesRequest request)
        {
            User(request.Body.userToken);
            var contacts = _store.ReadJson("contacts.json");
            foreach (JObject contact in (JArray)contacts["Contacts"] ?? new JArray())
            {
                contact["Hash"] = EmailHash((string)contact["Email"]);
            }

            _store.WriteJson("contacts.json", contacts);
            return new RefreshHashesResponse { Body = new RefreshHashesResponseBody() };
        }

        private JArray Contacts() => (JArray)_store.ReadJson("contacts.json")["Contacts"] ?? new JArray();

        private System.Collections.Generic.IEnumerable<JObject> ContactsByEmail(System.Collections.Generic.IEnumerable<string> addresses)
        {
            var wanted = addresses.Select(a => a.ToLowerInvariant()).ToList();
            return Contacts().Cast<JObject>().Where(c => wanted.Contains(((string)c["Email"] ?? "").ToLowerInvariant()));
        }

        private void ChangeLinks(string user, Action<JArray> change)
        {
            var contacts = _store.ReadJson("contacts.json");
            var links = (JObject)(contacts["Links"] ?? (contacts["Links"] = new JObject()));
            var userLinks = (JArray)(links[user] ?? (links[user] = new JArray()));
            change(userLinks);
            _store.WriteJson("contacts.json", contacts);
        }

        private static string ContactsXml(System.Collections.Generic.IEnumerable<JObject> contacts)
        {
            return new XElement("Contacts", contacts.Select(c => new XElement("Contact",
                new XAttribute("id", (string)c["Id"]), new XAttribute("name", (string)c["Name"] ?? ""), new XAttribute("email", (string)c["Email"] ?? "")))).ToString();
        }

        private static string EmailHash(string email) => DataStore.Md5(System.Text.Encoding.UTF8.GetBytes((email ?? "").Trim().ToLowerInvariant()));

        #endregion

        public Task<CreateContactLinkResponse> CreateContactLinkAsync(CreateContactLinkRequest request) => Task.FromResult(CreateContactLink(request));
        public Task<DeleteChunkedFileResponse> DeleteChunkedFileAsync(DeleteChunkedFileRequest request) => Task.FromResult(DeleteChunkedFile(request));
        public Task<FinishChunkedFileResponse> FinishChunkedFileAsync(FinishChunkedFileRequest request) => Task.FromResult(FinishChunkedFile(request));
        public Task<FinishFileUploadResponse> FinishFileUploadAsync(FinishFileUploadRequest request) => Task.FromResult(FinishFileUpload(request));
        public Task<GetAllContactsResponse> GetAllContactsAsync(GetAllContactsRequest request) => Task.FromResult(GetAllContacts(request));
        public Task<GetBasicContactsResponse> GetBasicContactsAsync(GetBasicContactsRequest request) => Task.FromResult(GetBasicContacts(request));
        public Task<GetNotificationHubTicketResponse> GetNotificationHubTicketAsync(GetNotificationHubTicketRequest request) => Task.FromResult(GetNotificationHubTicket(request));
        public Task<GetSomeContactsResponse> GetSomeContactsAsync(GetSomeContactsRequest request) => Task.FromResult(GetSomeContacts(request));
        public Task<GetSubjectTypesResponse> GetSubjectTypesAsync(GetSubjectTypesRequest request) => Task.FromResult(GetSubjectTypes(request));
        public Task<GetVersionResponse> GetVersionAsync(GetVersionRequest request) => Task.FromResult(GetVersion(request));
        public Task<RefreshHashesResponse> RefreshHashesAsync(RefreshHashesRequest request) => Task.FromResult(RefreshHashes(request));
        public Task<RemoveContactLinkResponse> RemoveContactLinkAsync(RemoveContactLinkRequest request) => Task.FromResult(RemoveContactLink(request));
        public Task<SaveAndCleanupChunkedFileResponse> SaveAndCleanupChunkedFileAsync(SaveAndCleanupChunkedFileRequest request) => Task.FromResult(SaveAndCleanupChunkedFile(request));
        public Task<SendSubjectResponse> SendSubjectAsync(SendSubjectRequest request) => Task.FromResult(SendSubject(request));
        public Task<UpdateFiscalReportResponse> UpdateFiscalReportAsync(UpdateFiscalReportRequest request) => Task.FromResult(UpdateFiscalReport(request));
        public Task<UpdateSubjectAttachmentResponse> UpdateSubjectAttachmentAsync(UpdateSubjectAttachmentRequest request) => Task.FromResult(UpdateSubjectAttachment(request));
        public Task<UploadChunkResponse> UploadChunkAsync(UploadChunkRequest request) => Task.FromResult(UploadChunk(request));
        public Task<UploadFileResponse> UploadFileAsync(UploadFileRequest request) => Task.FromResult(UploadFile(request));
        public Task<UploadFileInChunksResponse> UploadFileInChunksAsync(UploadFileInChunksRequest request) => Task.FromResult(UploadFileInChunks(request));
        public Task<ValidateInSiteUrlResponse> ValidateInSiteUrlAsync(ValidateInSiteUrlRequest request) => Task.FromResult(ValidateInSiteUrl(request));
        public Task<ValidateVersionResponse> ValidateVersionAsync(ValidateVersionRequest request) => Task.FromResult(ValidateVersion(request));
    }
}
