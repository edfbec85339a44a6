// Stand-in for the Profit DocGenService: document definitions from
// data/docgen/{documentId}/definition.json served as a serialized 006 CDocDefinition, the
// template saved there, edit locks and authorization, and previews whose «field» texts are filled
// from data/docgen/{documentId}/data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using Jalrator.DocGenServiceReference;
using Jalrator.Profit.Office.DocGen.Data;
using Newtonsoft.Json.Linq;

namespace Jalrator.ProfitServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class DocGenService : DocGenServiceSoap
    {
        private readonly DataStore _store;

        public DocGenService(DataStore store)
        {
            _store = store;
        }

        private string User(ProfitCredentials credentials) => Services.User(_store, credentials?.SecurityToken);

        private string Folder(string documentId)
        {
            var folder = Path.Combine(_store.Folder, "docgen", documentId ?? "");
            if (!DataStore.IsSafeId(documentId) || !Directory.Exists(folder))
            {
                throw new ProfitException("Unknown document definition " + documentId + ".");
            }

            return folder;
        }

        private JObject Definition(string documentId) => JObject.Parse(File.ReadAllText(Path.Combine(Folder(documentId), "definition.json")));

        /// <summary>Users listed in "Users" may edit; without a list everyone may.</summary>
        private bool IsAuthorized(JObject definition, string user)
        {
            var users = definition["Users"] as JArray;
            return users == null || users.Any(u => (string)u == user);
        }

        public GetDocumentDefinitionDataResponse GetDocumentDefinitionData(GetDocumentDefinitionDataRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var json = Definition(body.documentId);
            var definition = new CDocDefinition
            {
                Id = body.documentId,
                Description = (string)json["Description"],
                LanguageId = (int?)json["LanguageId"] ?? 1043,
                NeedsConversion = (bool?)json["NeedsConversion"] ?? false,
                TagData = (string)json["TagData"],
                Range = Range((JObject)json["Range"])
            };
            using (var stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(CDocDefinition)).WriteObject(stream, definition);
                return new GetDocumentDefinitionDataResponse { Body = new GetDocumentDefinitionDataResponseBody { GetDocumentDefinitionDataResult = stream.ToArray() } };
            }
        }

        private static CDocDefRange Range(JObject json)
        {
            var range = new CDocDefRange
            {
                Description = (string)json["Description"],
                DataSource = DataSource((JObject)json["DataSource"]),
                ChildRangesSafeArray = new CSafeArray(),
                SiblingDataSourcesSafeArray = new CSafeArray()
            };
            foreach (JObject child in (JArray)json["ChildRanges"] ?? new JArray())
            {
                range.ChildRangesSafeArray.Add(Range(child));
            }

            foreach (JObject sibling in (JArray)json["SiblingDataSources"] ?? new JArray())
            {
                range.SiblingDataSourcesSafeArray.Add(DataSource(sibling));
            }

            return range;
        }

        private static CDocDefDataSource DataSource(JObject json)
        {
            if (json == null)
            {
                return null;
            }

            var view = (JObject)json["View"];
            var fields = new CSafeArray();
            foreach (JObject field in (JArray)view["Fields"] ?? new JArray())
            {
                fields.Add(new CViewField { FieldId = (string)field["FieldId"], Description = (string)field["Description"], FieldTypeValue = (int?)field["FieldType"] ?? 0 });
            }

            return new CDocDefDataSource
            {
                Description = (string)json["Description"],
                SourceViewId = (string)json["SourceViewId"],
                View = new CViewDescription { SystemId = (string)view["SystemId"], ViewId = (string)view["ViewId"], FieldsSafeArray = fields }
            };
        }

        /// <summary>
        /// Whether the user may edit the document; in edit mode the user must hold the edit lock,
        /// which is taken when nobody holds it.
        /// </summary>
        public IsLockedAndAuthorizedDocumentResponse IsLockedAndAuthorizedDocument(IsLockedAndAuthorizedDocumentRequest request)
        {
            var body = request.Body;
            var user = User(body.credentials);
            var result = IsAuthorized(Definition(body.documentId), user) && (!body.isEditMode || _store.TryLock("docgen:" + body.documentId, user));
            return new IsLockedAndAuthorizedDocumentResponse { Body = new IsLockedAndAuthorizedDocumentResponseBody { IsLockedAndAuthorizedDocumentResult = result } };
        }

        public ReleaseEditLockResponse ReleaseEditLock(ReleaseEditLockRequest request)
        {
            var body = request.Body;
            _store.ReleaseLock("docgen:" + body.documentId, User(body.credentials));
            return new ReleaseEditLockResponse { Body = new ReleaseEditLockResponseBody() };
        }

        /// <summary>Stores the template; false when the user does not hold the lock or may not edit.</summary>
        public SaveDocumentResponse SaveDocument(SaveDocumentRequest request)
        {
            var body = request.Body;
            var saved = SaveTemplate(User(body.credentials), body.documentId, body.data, false);
            return new SaveDocumentResponse { Body = new SaveDocumentResponseBody { SaveDocumentResult = saved } };
        }

        public bool SaveTemplate(string user, string documentId, byte[] data, bool throwWhenRefused = true)
        {
            var definition = Definition(documentId);
            if (!IsAuthorized(definition, user) || !_store.HasLock("docgen:" + documentId, user))
            {
                return throwWhenRefused ? throw new ProfitException($"Document {documentId} is not locked by or authorized for {user}.") : false;
            }

            File.WriteAllBytes(Path.Combine(Folder(documentId), (string)definition["File"] ?? "template.docx"), data ?? new byte[0]);
            return true;
        }

        /// <summary>
        /// The document with every «field» text (a field's description or id) replaced by the
        /// value from data.json ({"ViewId": [{"FieldId": value}, ...]}; several rows are joined).
        /// The document is an OPC package whose text and XML parts are filled; anything else is
        /// filled as UTF-8 text.
        /// </summary>
        public GeneratePreviewResponse GeneratePreview(GeneratePreviewRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var values = PreviewValues(body.documentId);
            byte[] result;
            try
            {
                using (var stream = new MemoryStream())
                {
                    stream.Write(body.data, 0, body.data.Length);
                    using (var package = Package.Open(stream, FileMode.Open, FileAccess.ReadWrite))
                    {
                        foreach (var part in package.GetParts().Where(p => p.ContentType.StartsWith("text/") || p.ContentType.Contains("xml")).ToList())
                        {
                            string text;
                            using (var reader = new StreamReader(part.GetStream(FileMode.Open, FileAccess.Read), Encoding.UTF8))
                            {
                                text = reader.ReadToEnd();
                            }

                            var filled = Fill(text, values, part.ContentType.Contains("xml"));
                            using (var output = part.GetStream(FileMode.Create, FileAccess.Write))
                            {
                                var bytes = new UTF8Encoding(false).GetBytes(filled);
                                output.Write(bytes, 0, bytes.Length);
                            }
                        }
                    }

                    result = stream.ToArray();
                }
            }
            catch (Exception ex) when (ex is FileFormatException || ex is IOException)
            {
                result = new UTF8Encoding(false).GetBytes(Fill(Encoding.UTF8.GetString(body.data), values, false));
            }

            return new GeneratePreviewResponse { Body = new GeneratePreviewResponseBody { GeneratePreviewResult = result } };
        }

        /// <summary>Field description and id, each mapped to the field's value(s) in data.json.</summary>
        private Dictionary<string, string> PreviewValues(string documentId)
        {
            var data = _store.ReadJson(Path.Combine(Folder(documentId), "data.json"));
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var source in DataSources((JObject)Definition(documentId)["Range"]))
            {
                var view = (JObject)source["View"];
                var rows = data[(string)view["ViewId"]] as JArray ?? new JArray();
                foreach (JObject field in (JArray)view["Fields"] ?? new JArray())
                {
                    var value = string.Join("; ", rows.Select(r => (string)r[(string)field["FieldId"]]).Where(v => v != null));
                    values[(string)field["FieldId"]] = value;
                    if (field["Description"] != null)
                    {
                        values[(string)field["Description"]] = value;
                    }
                }
            }

            return values;
        }

        private static IEnumerable<JObject> DataSources(JObject range)
        {
            if (range == null)
            {
                yield break;
            }

            if (range["DataSource"] is JObject source)
            {
                yield return source;
            }

            foreach (JObject sibling in (JArray)range["SiblingDataSources"] ?? new JArray())
            {
                yield return sibling;
            }

            foreach (JObject child in (JArray)range["ChildRanges"] ?? new JArray())
            {
                foreach (var childSource in DataSources(child))
                {
                    yield return childSource;
                }
            }
        }

        private static string Fill(string text, Dictionary<string, string> values, bool xml)
        {
            if (!xml)
            {
                // A Word field (begin mark 19, code with nested fields, end mark 21) that shows a
                // «field» is filled as a whole; one that shows a [range] mark goes.
                text = System.Text.RegularExpressions.Regex.Replace(text, "\u0013(?:[^\u0013\u0015]|\u0013[^\u0013\u0015]*\u0015)*\u0015", field =>
                {
                    var shown = System.Text.RegularExpressions.Regex.Match(field.Value, "«([^»]*)»");
                    if (shown.Success)
                    {
                        return values.TryGetValue(shown.Groups[1].Value, out var value) ? value : field.Value;
                    }

                    return System.Text.RegularExpressions.Regex.IsMatch(field.Value, "\\[[^\\]]*\\]") ? string.Empty : field.Value;
                });
            }

            foreach (var pair in values)
            {
                var value = xml ? System.Security.SecurityElement.Escape(pair.Value) : pair.Value;
                text = text.Replace("«" + pair.Key + "»", value);
            }

            return text;
        }

        public Task<GeneratePreviewResponse> GeneratePreviewAsync(GeneratePreviewRequest request) => Task.FromResult(GeneratePreview(request));
        public Task<GetDocumentDefinitionDataResponse> GetDocumentDefinitionDataAsync(GetDocumentDefinitionDataRequest request) => Task.FromResult(GetDocumentDefinitionData(request));
        public Task<IsLockedAndAuthorizedDocumentResponse> IsLockedAndAuthorizedDocumentAsync(IsLockedAndAuthorizedDocumentRequest request) => Task.FromResult(IsLockedAndAuthorizedDocument(request));
        public Task<ReleaseEditLockResponse> ReleaseEditLockAsync(ReleaseEditLockRequest request) => Task.FromResult(ReleaseEditLock(request));
        public Task<SaveDocumentResponse> SaveDocumentAsync(SaveDocumentRequest request) => Task.FromResult(SaveDocument(request));
    }
}
