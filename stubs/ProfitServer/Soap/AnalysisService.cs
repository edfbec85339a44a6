// Stand-in for the Profit AnalysisService: analysis metadata and files from
// data/analyses/{analysisId}/, view definitions and rows from data/views/{SystemId}/{ViewId}.json,
// member data prepared in blocks (one UTF-8 JSON document per block, one inner array per view
// field) and read in pieces, and the analysis edit locks.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using Jalrator.AnalysisServiceReference;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Jalrator.ProfitServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class AnalysisService : AnalysisServiceSoap
    {
        /// <summary>The most bytes one ReadMemberData or ReadAnalysisFile call returns.</summary>
        private const int MaxReadSize = 64 * 1024;

        private readonly DataStore _store;

        public AnalysisService(DataStore store)
        {
            _store = store;
        }

        private string User(ProfitCredentials credentials) => Services.User(_store, credentials?.SecurityToken);

        public GetProfitSettingsResponse GetProfitSettings(GetProfitSettingsRequest request)
        {
            User(request.Body.credentials);
            return new GetProfitSettingsResponse { Body = new GetProfitSettingsResponseBody { GetProfitSettingsResult = new AnalysisProfitSettingsDto() } };
        }

        #region analyses

        /// <summary>The analysis definition: data/analyses/{analysisId}/analysis.json.</summary>
        private JObject Analysis(string analysisId)
        {
            var file = Path.Combine(AnalysisFolder(analysisId), "analysis.json");
            return File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : throw new ProfitException("Unknown analysis " + analysisId + ".");
        }

        private string AnalysisFolder(string analysisId)
        {
            if (!DataStore.IsSafeId(analysisId))
            {
                throw new ProfitException("Unknown analysis " + analysisId + ".");
            }

            return Path.Combine(_store.Folder, "analyses", analysisId);
        }

        /// <summary>The workbook of the analysis: the file named by "File" in analysis.json.</summary>
        private string AnalysisFile(string systemId, string analysisId)
        {
            var analysis = Analysis(analysisId);
            if ((string)analysis["SystemId"] != systemId)
            {
                throw new ProfitException($"Analysis {analysisId} does not belong to system {systemId}.");
            }

            return Path.Combine(AnalysisFolder(analysisId), (string)analysis["File"]);
        }

        public ReadAnalysisMetaDataResponse ReadAnalysisMetaData(ReadAnalysisMetaDataRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var analysis = Analysis(body.analysisId);
            var metaData = new AnalysisMetaDataDto
            {
                IsCustom = (bool?)analysis["IsCustom"] ?? false,
                IsViewSpecific = (bool?)analysis["IsViewSpecific"] ?? false,
                ContainsSensitiveData = (bool?)analysis["ContainsSensitiveData"] ?? false,
                NeedsClientHandler = (bool?)analysis["NeedsClientHandler"] ?? false,
                Members = ((JArray)analysis["Members"] ?? new JArray()).Select(m => new AnalysisMemberMetaDataDto
                {
                    MemberId = (string)m["MemberId"],
                    IsCustom = (bool?)m["IsCustom"] ?? false,
                    View = ViewMetaData((string)m["View"])
                }).ToArray()
            };
            return new ReadAnalysisMetaDataResponse { Body = new ReadAnalysisMetaDataResponseBody { ReadAnalysisMetaDataResult = metaData } };
        }

        /// <summary>"{systemId}{analysisId}" of the analysis with that description, or an empty string.</summary>
        public GetAnalysisSystemIdGuidFromDescriptionResponse GetAnalysisSystemIdGuidFromDescription(GetAnalysisSystemIdGuidFromDescriptionRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var id = FindAnalysisId(body.description);
            var result = id == null ? "" : (string)Analysis(id)["SystemId"] + id;
            return new GetAnalysisSystemIdGuidFromDescriptionResponse { Body = new GetAnalysisSystemIdGuidFromDescriptionResponseBody { GetAnalysisSystemIdGuidFromDescriptionResult = result } };
        }

        public PrepareReadAnalysisFileResponse PrepareReadAnalysisFile(PrepareReadAnalysisFileRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var file = AnalysisFile(body.systemId, body.analysisId);
            var info = new AnalysisReadFileInfo { Size = new FileInfo(file).Length, FileFormat = (int?)Analysis(body.analysisId)["FileFormat"] ?? 1 };
            return new PrepareReadAnalysisFileResponse { Body = new PrepareReadAnalysisFileResponseBody { PrepareReadAnalysisFileResult = info } };
        }

        public ReadAnalysisFileResponse ReadAnalysisFile(ReadAnalysisFileRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var bytes = ReadPart(AnalysisFile(body.info.SystemId, body.info.AnalysisId), body.offset, MaxReadSize);
            return new ReadAnalysisFileResponse { Body = new ReadAnalysisFileResponseBody { ReadAnalysisFileResult = bytes } };
        }

        /// <summary>Replaces the workbook of the analysis; the user must hold its edit lock.</summary>
        public void SaveAnalysisFile(string user, string systemId, string analysisId, byte[] content, bool containsSensitiveData)
        {
            if (!_store.HasLock("analysis:" + analysisId, user))
            {
                throw new ProfitException($"No valid edit lock on analysis {analysisId} for {user}.");
            }

            File.WriteAllBytes(AnalysisFile(systemId, analysisId), content);
            var analysis = Analysis(analysisId);
            analysis["ContainsSensitiveData"] = containsSensitiveData;
            _store.WriteJson(Path.Combine(AnalysisFolder(analysisId), "analysis.json"), analysis);
        }

        public HasValidLockResponse HasValidLock(HasValidLockRequest request)
        {
            var body = request.Body;
            var valid = _store.HasLock("analysis:" + body.analysisId, User(body.credentials));
            return new HasValidLockResponse { Body = new HasValidLockResponseBody { HasValidLockResult = valid } };
        }

        public ReleaseEditLockResponse ReleaseEditLock(ReleaseEditLockRequest request)
        {
            var body = request.Body;
            _store.ReleaseLock("analysis:" + body.analysisId, User(body.credentials));
            return new ReleaseEditLockResponse { Body = new ReleaseEditLockResponseBody() };
        }

        #endregion

        #region handlers

        /// <summary>Handler data for an occupation analysis: its parameters as JSON.</summary>
        public GetBezettingsAnalysisHandlerResponse GetBezettingsAnalysisHandler(GetBezettingsAnalysisHandlerRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var handler = new JObject
            {
                ["Handler"] = "bezettingsanalyse", ["Analysis"] = AnalysisId(body.description), ["DateFrom"] = body.dateFrom, ["DateTo"] = body.dateTo,
                ["PeriodTable"] = body.periodTable, ["Employer"] = body.employer, ["Formation"] = body.formation, ["Calendar"] = body.calendar
            };
            return new GetBezettingsAnalysisHandlerResponse { Body = new GetBezettingsAnalysisHandlerResponseBody { GetBezettingsAnalysisHandlerResult = handler.ToString(Formatting.None) } };
        }

        /// <summary>Handler data for a social analysis: its parameters as JSON.</summary>
        public GetSocialAnalysisHandlerResponse GetSocialAnalysisHandler(GetSocialAnalysisHandlerRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var handler = new JObject { ["Handler"] = "socialeanalyse", ["Analysis"] = AnalysisId(body.description), ["Employer"] = body.employer, ["PeriodTable"] = body.periodTable };
            return new GetSocialAnalysisHandlerResponse { Body = new GetSocialAnalysisHandlerResponseBody { GetSocialAnalysisHandlerResult = handler.ToString(Formatting.None) } };
        }

        private string AnalysisId(string description)
        {
            return FindAnalysisId(description) ?? throw new ProfitException("Unknown analysis " + description + ".");
        }

        /// <summary>The id of the analysis with that description, or null.</summary>
        private string FindAnalysisId(string description)
        {
            var folder = Path.Combine(_store.Folder, "analyses");
            return (Directory.Exists(folder) ? Directory.GetDirectories(folder) : new string[0]).Select(Path.GetFileName)
                .FirstOrDefault(d => string.Equals((string)Analysis(d)["Description"], description, StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region member data

        /// <summary>data/views/{SystemId}/{ViewId}.json: Description, IsInMemoryView, BlockRows, Fields, Rows.</summary>
        private JObject View(string systemId, string viewId)
        {
            var file = Path.Combine(_store.Folder, "views", systemId ?? "", (viewId ?? "") + ".json");
            if (systemId == null || viewId == null || systemId.Contains("..") || viewId.Contains("..") || !File.Exists(file))
            {
                throw new ProfitException($"Unknown view {systemId}/{viewId}.");
            }

            return JObject.Parse(File.ReadAllText(file));
        }

        private AnalysisMemberViewMetaDataDto ViewMetaData(string systemAndView)
        {
            var parts = systemAndView.Split('/');
            var view = View(parts[0], parts[1]);
            return new AnalysisMemberViewMetaDataDto
            {
                SystemId = parts[0],
                ViewId = parts[1],
                Description = (string)view["Description"],
                IsInMemoryView = (bool?)view["IsInMemoryView"] ?? false,
                Fields = ((JArray)view["Fields"]).Select(f => new AnalysisDataSourceFieldMetaDataDto
                {
                    Id = (string)f["Id"],
                    Description = (string)f["Description"],
                    ColumnHeader = (string)f["ColumnHeader"] ?? (string)f["Description"],
                    DataType = (int?)f["DataType"] ?? 0,
                    ControlType = (int?)f["ControlType"] ?? 0,
                    GroupDigits = (bool?)f["GroupDigits"] ?? false,
                    DecimalCount = (int?)f["DecimalCount"] ?? 0
                }).ToArray()
            };
        }

        public PrepareReadMemberDataV2Response PrepareReadMemberDataV2(PrepareReadMemberDataV2Request request)
        {
            var body = request.Body;
            User(body.credentials);
            var info = PrepareMemberData(body.systemId, body.viewId, body.expectedViewMetaDataHash, body.handlerData, body.filterData, body.unitId);
            return new PrepareReadMemberDataV2Response { Body = new PrepareReadMemberDataV2ResponseBody { PrepareReadMemberDataV2Result = info } };
        }

        public PrepareReadMemberDataResponse PrepareReadMemberData(PrepareReadMemberDataRequest request)
        {
            var body = request.Body;
            User(body.credentials);
            var info = PrepareMemberData(body.systemId, body.viewId, body.expectedViewMetaDataHash, body.handlerData, body.filterData, null);
            return new PrepareReadMemberDataResponse { Body = new PrepareReadMemberDataResponseBody { PrepareReadMemberDataResult = info } };
        }

        /// <summary>Prepares the member data of view "{SystemId}/{ViewId}" given as the test string.</summary>
        public PrepareReadMemberDataTestResponse PrepareReadMemberDataTest(PrepareReadMemberDataTestRequest request)
        {
            var parts = (request.Body.test ?? "").Split('/');
            var info = PrepareMemberData(parts[0], parts.Length > 1 ? parts[1] : null, null, null, null, null);
            return new PrepareReadMemberDataTestResponse { Body = new PrepareReadMemberDataTestResponseBody { PrepareReadMemberDataTestResult = info } };
        }

        /// <summary>
        /// Writes the view's rows, BlockRows at a time, as blocks of column arrays to
        /// data/memberdata/{chunkId}; the metadata is valid when the client's hash is that of the
        /// server's view metadata.
        /// </summary>
        private MemberDataInfo PrepareMemberData(string systemId, string viewId, byte[] expectedHash, string handlerData, string filterData, string unitId)
        {
            // handlerData, filterData and unitId are only logged here. Every row of the view is
            // written into the blocks, so none of these arguments narrows the member data this
            // stub returns.
            Console.WriteLine($"  member data {systemId}/{viewId} handler={handlerData} filter={filterData} unit={unitId}");
            var view = View(systemId, viewId);
            var fieldCount = ((JArray)view["Fields"]).Count;
            var rows = ((JArray)view["Rows"] ?? new JArray()).Cast<JArray>().ToList();
            var blockRows = Math.Max(1, (int?)view["BlockRows"] ?? 100);
            var chunkId = DataStore.NewId();
            var folder = Directory.CreateDirectory(Path.Combine(_store.Folder, "memberdata")).FullName;
            var blockSizes = new System.Collections.Generic.List<int>();
            using (var output = File.Create(Path.Combine(folder, chunkId)))
            {
                for (var start = 0; start < rows.Count; start += blockRows)
                {
                    var block = rows.Skip(start).Take(blockRows).ToList();
                    var columns = new JArray(Enumerable.Range(0, fieldCount).Select(c => new JArray(block.Select(r => r[c]))));
                    var bytes = Encoding.UTF8.GetBytes(columns.ToString(Formatting.None));
                    output.Write(bytes, 0, bytes.Length);
                    blockSizes.Add(bytes.Length);
                }
            }

            var serverHash = Jalrator.Profit.Office.ObjectHashBuilder.GetHash(ViewMetaData(systemId + "/" + viewId));
            return new MemberDataInfo
            {
                ChunkId = chunkId,
                TotalSize = blockSizes.Sum(),
                BlockSizes = blockSizes.ToArray(),
                IsValidMetaData = expectedHash != null && expectedHash.SequenceEqual(serverHash)
            };
        }

        /// <summary>Up to <paramref name="size"/> bytes from the offset; the chunk is removed once read to its end.</summary>
        public ReadMemberDataResponse ReadMemberData(ReadMemberDataRequest request)
        {
            var body = request.Body;
            var file = MemberDataFile(body.chunkId);
            var bytes = ReadPart(file, body.offset, (int)Math.Min(body.size, MaxReadSize));
            if (body.offset + bytes.Length >= new FileInfo(file).Length)
            {
                File.Delete(file);
            }

            return new ReadMemberDataResponse { Body = new ReadMemberDataResponseBody { ReadMemberDataResult = new MemberDataBlock { Data = bytes } } };
        }

        public ClearMemberDataResponse ClearMemberData(ClearMemberDataRequest request)
        {
            File.Delete(MemberDataFile(request.Body.chunkId));
            return new ClearMemberDataResponse { Body = new ClearMemberDataResponseBody() };
        }

        private string MemberDataFile(string chunkId)
        {
            var file = Path.Combine(_store.Folder, "memberdata", chunkId ?? "");
            if (string.IsNullOrEmpty(chunkId) || chunkId.Any(c => !char.IsLetterOrDigit(c)) || !File.Exists(file))
            {
                throw new ProfitException("Unknown member data " + chunkId + ".");
            }

            return file;
        }

        private static byte[] ReadPart(string file, long offset, int max)
        {
            using (var stream = File.OpenRead(file))
            {
                stream.Position = Math.Min(offset, stream.Length);
                var buffer = new byte[(int)Math.Min(max, stream.Length - stream.Position)];
                var read = 0;
                while (read < buffer.Length)
                {
                    read += stream.Read(buffer, read, buffer.Length - read);
                }

                return buffer;
            }
        }

        #endregion

        public Task<ClearMemberDataResponse> ClearMemberDataAsync(ClearMemberDataRequest request) => Task.FromResult(ClearMemberData(request));
        public Task<GetAnalysisSystemIdGuidFromDescriptionResponse> GetAnalysisSystemIdGuidFromDescriptionAsync(GetAnalysisSystemIdGuidFromDescriptionRequest request) => Task.FromResult(GetAnalysisSystemIdGuidFromDescription(request));
        public Task<GetBezettingsAnalysisHandlerResponse> GetBezettingsAnalysisHandlerAsync(GetBezettingsAnalysisHandlerRequest request) => Task.FromResult(GetBezettingsAnalysisHandler(request));
        public Task<GetProfitSettingsResponse> GetProfitSettingsAsync(GetProfitSettingsRequest request) => Task.FromResult(GetProfitSettings(request));
        public Task<GetSocialAnalysisHandlerResponse> GetSocialAnalysisHandlerAsync(GetSocialAnalysisHandlerRequest request) => Task.FromResult(GetSocialAnalysisHandler(request));
        public Task<HasValidLockResponse> HasValidLockAsync(HasValidLockRequest request) => Task.FromResult(HasValidLock(request));
        public Task<PrepareReadAnalysisFileResponse> PrepareReadAnalysisFileAsync(PrepareReadAnalysisFileRequest request) => Task.FromResult(PrepareReadAnalysisFile(request));
        public Task<PrepareReadMemberDataResponse> PrepareReadMemberDataAsync(PrepareReadMemberDataRequest request) => Task.FromResult(PrepareReadMemberData(request));
        public Task<PrepareReadMemberDataTestResponse> PrepareReadMemberDataTestAsync(PrepareReadMemberDataTestRequest request) => Task.FromResult(PrepareReadMemberDataTest(request));
        public Task<ReadAnalysisFileResponse> ReadAnalysisFileAsync(ReadAnalysisFileRequest request) => Task.FromResult(ReadAnalysisFile(request));
        public Task<ReadAnalysisMetaDataResponse> ReadAnalysisMetaDataAsync(ReadAnalysisMetaDataRequest request) => Task.FromResult(ReadAnalysisMetaData(request));
        public Task<ReadMemberDataResponse> ReadMemberDataAsync(ReadMemberDataRequest request) => Task.FromResult(ReadMemberData(request));
        public Task<ReleaseEditLockResponse> ReleaseEditLockAsync(ReleaseEditLockRequest request) => Task.FromResult(ReleaseEditLock(request));
        public Task<PrepareReadMemberDataV2Response> PrepareReadMemberDataV2Async(PrepareReadMemberDataV2Request request) => Task.FromResult(PrepareReadMemberDataV2(request));
    }
}
