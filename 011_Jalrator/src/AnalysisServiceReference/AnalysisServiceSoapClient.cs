namespace Jalrator.AnalysisServiceReference
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AnalysisServiceSoapClient : System.ServiceModel.ClientBase<AnalysisServiceSoap>, AnalysisServiceSoap
    {
        public AnalysisServiceSoapClient()
        {
        }
        
        public AnalysisServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public AnalysisServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public AnalysisServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public AnalysisServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ClearMemberDataResponse  AnalysisServiceSoap.ClearMemberData(ClearMemberDataRequest request)
        {
            return base.Channel.ClearMemberData(request);
        }
        
        public  void ClearMemberData(string environmentId, string chunkId)
        {
            ClearMemberDataRequest inValue = new ClearMemberDataRequest();
            inValue.Body = new ClearMemberDataRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.chunkId = chunkId;
            ((AnalysisServiceSoap)(this)).ClearMemberData(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ClearMemberDataResponse> AnalysisServiceSoap.ClearMemberDataAsync(ClearMemberDataRequest request)
        {
            return base.Channel.ClearMemberDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClearMemberDataResponse> ClearMemberDataAsync(string environmentId, string chunkId)
        {
            ClearMemberDataRequest inValue = new ClearMemberDataRequest();
            inValue.Body = new ClearMemberDataRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.chunkId = chunkId;
            return ((AnalysisServiceSoap)(this)).ClearMemberDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAnalysisSystemIdGuidFromDescriptionResponse AnalysisServiceSoap.GetAnalysisSystemIdGuidFromDescription(GetAnalysisSystemIdGuidFromDescriptionRequest request)
        {
            return base.Channel.GetAnalysisSystemIdGuidFromDescription(request);
        }
        
        public  string GetAnalysisSystemIdGuidFromDescription(ProfitCredentials credentials, string description)
        {
            GetAnalysisSystemIdGuidFromDescriptionRequest inValue = new GetAnalysisSystemIdGuidFromDescriptionRequest();
            inValue.Body = new GetAnalysisSystemIdGuidFromDescriptionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.description = description;
            GetAnalysisSystemIdGuidFromDescriptionResponse retVal = ((AnalysisServiceSoap)(this)).GetAnalysisSystemIdGuidFromDescription(inValue);
            return retVal.Body.GetAnalysisSystemIdGuidFromDescriptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAnalysisSystemIdGuidFromDescriptionResponse> AnalysisServiceSoap.GetAnalysisSystemIdGuidFromDescriptionAsync(GetAnalysisSystemIdGuidFromDescriptionRequest request)
        {
            return base.Channel.GetAnalysisSystemIdGuidFromDescriptionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAnalysisSystemIdGuidFromDescriptionResponse> GetAnalysisSystemIdGuidFromDescriptionAsync(ProfitCredentials credentials, string description)
        {
            GetAnalysisSystemIdGuidFromDescriptionRequest inValue = new GetAnalysisSystemIdGuidFromDescriptionRequest();
            inValue.Body = new GetAnalysisSystemIdGuidFromDescriptionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.description = description;
            return ((AnalysisServiceSoap)(this)).GetAnalysisSystemIdGuidFromDescriptionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetBezettingsAnalysisHandlerResponse AnalysisServiceSoap.GetBezettingsAnalysisHandler(GetBezettingsAnalysisHandlerRequest request)
        {
            return base.Channel.GetBezettingsAnalysisHandler(request);
        }
        
        public  string GetBezettingsAnalysisHandler(ProfitCredentials credentials, string description, string dateFrom, string dateTo, string periodTable, string employer, bool formation, bool calendar)
        {
            GetBezettingsAnalysisHandlerRequest inValue = new GetBezettingsAnalysisHandlerRequest();
            inValue.Body = new GetBezettingsAnalysisHandlerRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.description = description;
            inValue.Body.dateFrom = dateFrom;
            inValue.Body.dateTo = dateTo;
            inValue.Body.periodTable = periodTable;
            inValue.Body.employer = employer;
            inValue.Body.formation = formation;
            inValue.Body.calendar = calendar;
            GetBezettingsAnalysisHandlerResponse retVal = ((AnalysisServiceSoap)(this)).GetBezettingsAnalysisHandler(inValue);
            return retVal.Body.GetBezettingsAnalysisHandlerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetBezettingsAnalysisHandlerResponse> AnalysisServiceSoap.GetBezettingsAnalysisHandlerAsync(GetBezettingsAnalysisHandlerRequest request)
        {
            return base.Channel.GetBezettingsAnalysisHandlerAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetBezettingsAnalysisHandlerResponse> GetBezettingsAnalysisHandlerAsync(ProfitCredentials credentials, string description, string dateFrom, string dateTo, string periodTable, string employer, bool formation, bool calendar)
        {
            GetBezettingsAnalysisHandlerRequest inValue = new GetBezettingsAnalysisHandlerRequest();
            inValue.Body = new GetBezettingsAnalysisHandlerRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.description = description;
            inValue.Body.dateFrom = dateFrom;
            inValue.Body.dateTo = dateTo;
            inValue.Body.periodTable = periodTable;
            inValue.Body.employer = employer;
            inValue.Body.formation = formation;
            inValue.Body.calendar = calendar;
            return ((AnalysisServiceSoap)(this)).GetBezettingsAnalysisHandlerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProfitSettingsResponse AnalysisServiceSoap.GetProfitSettings(GetProfitSettingsRequest request)
        {
            return base.Channel.GetProfitSettings(request);
        }
        
        public  AnalysisProfitSettingsDto GetProfitSettings(ProfitCredentials credentials)
        {
            GetProfitSettingsRequest inValue = new GetProfitSettingsRequest();
            inValue.Body = new GetProfitSettingsRequestBody();
            inValue.Body.credentials = credentials;
            GetProfitSettingsResponse retVal = ((AnalysisServiceSoap)(this)).GetProfitSettings(inValue);
            return retVal.Body.GetProfitSettingsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetProfitSettingsResponse> AnalysisServiceSoap.GetProfitSettingsAsync(GetProfitSettingsRequest request)
        {
            return base.Channel.GetProfitSettingsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetProfitSettingsResponse> GetProfitSettingsAsync(ProfitCredentials credentials)
        {
            GetProfitSettingsRequest inValue = new GetProfitSettingsRequest();
            inValue.Body = new GetProfitSettingsRequestBody();
            inValue.Body.credentials = credentials;
            return ((AnalysisServiceSoap)(this)).GetProfitSettingsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSocialAnalysisHandlerResponse AnalysisServiceSoap.GetSocialAnalysisHandler(GetSocialAnalysisHandlerRequest request)
        {
            return base.Channel.GetSocialAnalysisHandler(request);
        }
        
        public  string GetSocialAnalysisHandler(ProfitCredentials credentials, string description, string employer, string periodTable)
        {
            GetSocialAnalysisHandlerRequest inValue = new GetSocialAnalysisHandlerRequest();
            inValue.Body = new GetSocialAnalysisHandlerRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.description = description;
            inValue.Body.employer = employer;
            inValue.Body.periodTable = periodTable;
            GetSocialAnalysisHandlerResponse retVal = ((AnalysisServiceSoap)(this)).GetSocialAnalysisHandler(inValue);
            return retVal.Body.GetSocialAnalysisHandlerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSocialAnalysisHandlerResponse> AnalysisServiceSoap.GetSocialAnalysisHandlerAsync(GetSocialAnalysisHandlerRequest request)
        {
            return base.Channel.GetSocialAnalysisHandlerAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSocialAnalysisHandlerResponse> GetSocialAnalysisHandlerAsync(ProfitCredentials credentials, string description, string employer, string periodTable)
        {
            GetSocialAnalysisHandlerRequest inValue = new GetSocialAnalysisHandlerRequest();
            inValue.Body = new GetSocialAnalysisHandlerRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.description = description;
            inValue.Body.employer = employer;
            inValue.Body.periodTable = periodTable;
            return ((AnalysisServiceSoap)(this)).GetSocialAnalysisHandlerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HasValidLockResponse AnalysisServiceSoap.HasValidLock(HasValidLockRequest request)
        {
            return base.Channel.HasValidLock(request);
        }
        
        public  bool HasValidLock(ProfitCredentials credentials, string analysisId)
        {
            HasValidLockRequest inValue = new HasValidLockRequest();
            inValue.Body = new HasValidLockRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.analysisId = analysisId;
            HasValidLockResponse retVal = ((AnalysisServiceSoap)(this)).HasValidLock(inValue);
            return retVal.Body.HasValidLockResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<HasValidLockResponse> AnalysisServiceSoap.HasValidLockAsync(HasValidLockRequest request)
        {
            return base.Channel.HasValidLockAsync(request);
        }
        
        public System.Threading.Tasks.Task<HasValidLockResponse> HasValidLockAsync(ProfitCredentials credentials, string analysisId)
        {
            HasValidLockRequest inValue = new HasValidLockRequest();
            inValue.Body = new HasValidLockRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.analysisId = analysisId;
            return ((AnalysisServiceSoap)(this)).HasValidLockAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrepareReadAnalysisFileResponse AnalysisServiceSoap.PrepareReadAnalysisFile(PrepareReadAnalysisFileRequest request)
        {
            return base.Channel.PrepareReadAnalysisFile(request);
        }
        
        public  AnalysisReadFileInfo PrepareReadAnalysisFile(ProfitCredentials credentials, string systemId, string analysisId)
        {
            PrepareReadAnalysisFileRequest inValue = new PrepareReadAnalysisFileRequest();
            inValue.Body = new PrepareReadAnalysisFileRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.systemId = systemId;
            inValue.Body.analysisId = analysisId;
            PrepareReadAnalysisFileResponse retVal = ((AnalysisServiceSoap)(this)).PrepareReadAnalysisFile(inValue);
            return retVal.Body.PrepareReadAnalysisFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PrepareReadAnalysisFileResponse> AnalysisServiceSoap.PrepareReadAnalysisFileAsync(PrepareReadAnalysisFileRequest request)
        {
            return base.Channel.PrepareReadAnalysisFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<PrepareReadAnalysisFileResponse> PrepareReadAnalysisFileAsync(ProfitCredentials credentials, string systemId, string analysisId)
        {
            PrepareReadAnalysisFileRequest inValue = new PrepareReadAnalysisFileRequest();
            inValue.Body = new PrepareReadAnalysisFileRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.systemId = systemId;
            inValue.Body.analysisId = analysisId;
            return ((AnalysisServiceSoap)(this)).PrepareReadAnalysisFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrepareReadMemberDataResponse AnalysisServiceSoap.PrepareReadMemberData(PrepareReadMemberDataRequest request)
        {
            return base.Channel.PrepareReadMemberData(request);
        }
        
        public  MemberDataInfo PrepareReadMemberData(ProfitCredentials credentials, string systemId, string viewId, byte[] expectedViewMetaDataHash, string handlerData, string filterData)
        {
            PrepareReadMemberDataRequest inValue = new PrepareReadMemberDataRequest();
            inValue.Body = new PrepareReadMemberDataRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.systemId = systemId;
            inValue.Body.viewId = viewId;
            inValue.Body.expectedViewMetaDataHash = expectedViewMetaDataHash;
            inValue.Body.handlerData = handlerData;
            inValue.Body.filterData = filterData;
            PrepareReadMemberDataResponse retVal = ((AnalysisServiceSoap)(this)).PrepareReadMemberData(inValue);
            return retVal.Body.PrepareReadMemberDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PrepareReadMemberDataResponse> AnalysisServiceSoap.PrepareReadMemberDataAsync(PrepareReadMemberDataRequest request)
        {
            return base.Channel.PrepareReadMemberDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<PrepareReadMemberDataResponse> PrepareReadMemberDataAsync(ProfitCredentials credentials, string systemId, string viewId, byte[] expectedViewMetaDataHash, string handlerData, string filterData)
        {
            PrepareReadMemberDataRequest inValue = new PrepareReadMemberDataRequest();
            inValue.Body = new PrepareReadMemberDataRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.systemId = systemId;
            inValue.Body.viewId = viewId;
            inValue.Body.expectedViewMetaDataHash = expectedViewMetaDataHash;
            inValue.Body.handlerData = handlerData;
            inValue.Body.filterData = filterData;
            return ((AnalysisServiceSoap)(this)).PrepareReadMemberDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrepareReadMemberDataTestResponse AnalysisServiceSoap.PrepareReadMemberDataTest(PrepareReadMemberDataTestRequest request)
        {
            return base.Channel.PrepareReadMemberDataTest(request);
        }
        
        public  MemberDataInfo PrepareReadMemberDataTest(string test)
        {
            PrepareReadMemberDataTestRequest inValue = new PrepareReadMemberDataTestRequest();
            inValue.Body = new PrepareReadMemberDataTestRequestBody();
            inValue.Body.test = test;
            PrepareReadMemberDataTestResponse retVal = ((AnalysisServiceSoap)(this)).PrepareReadMemberDataTest(inValue);
            return retVal.Body.PrepareReadMemberDataTestResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PrepareReadMemberDataTestResponse> AnalysisServiceSoap.PrepareReadMemberDataTestAsync(PrepareReadMemberDataTestRequest request)
        {
            return base.Channel.PrepareReadMemberDataTestAsync(request);
        }
        
        public System.Threading.Tasks.Task<PrepareReadMemberDataTestResponse> PrepareReadMemberDataTestAsync(string test)
        {
            PrepareReadMemberDataTestRequest inValue = new PrepareReadMemberDataTestRequest();
            inValue.Body = new PrepareReadMemberDataTestRequestBody();
            inValue.Body.test = test;
            return ((AnalysisServiceSoap)(this)).PrepareReadMemberDataTestAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrepareReadMemberDataV2Response AnalysisServiceSoap.PrepareReadMemberDataV2(PrepareReadMemberDataV2Request request)
        {
            return base.Channel.PrepareReadMemberDataV2(request);
        }
        
        public  MemberDataInfo PrepareReadMemberDataV2(ProfitCredentials credentials, string systemId, string viewId, byte[] expectedViewMetaDataHash, string handlerData, string filterData, string unitId)
        {
            PrepareReadMemberDataV2Request inValue = new PrepareReadMemberDataV2Request();
            inValue.Body = new PrepareReadMemberDataV2RequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.systemId = systemId;
            inValue.Body.viewId = viewId;
            inValue.Body.expectedViewMetaDataHash = expectedViewMetaDataHash;
            inValue.Body.handlerData = handlerData;
            inValue.Body.filterData = filterData;
            inValue.Body.unitId = unitId;
            PrepareReadMemberDataV2Response retVal = ((AnalysisServiceSoap)(this)).PrepareReadMemberDataV2(inValue);
            return retVal.Body.PrepareReadMemberDataV2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PrepareReadMemberDataV2Response> AnalysisServiceSoap.PrepareReadMemberDataV2Async(PrepareReadMemberDataV2Request request)
        {
            return base.Channel.PrepareReadMemberDataV2Async(request);
        }
        
        public System.Threading.Tasks.Task<PrepareReadMemberDataV2Response> PrepareReadMemberDataV2Async(ProfitCredentials credentials, string systemId, string viewId, byte[] expectedViewMetaDataHash, string handlerData, string filterData, string unitId)
        {
            PrepareReadMemberDataV2Request inValue = new PrepareReadMemberDataV2Request();
            inValue.Body = new PrepareReadMemberDataV2RequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.systemId = systemId;
            inValue.Body.viewId = viewId;
            inValue.Body.expectedViewMetaDataHash = expectedViewMetaDataHash;
            inValue.Body.handlerData = handlerData;
            inValue.Body.filterData = filterData;
            inValue.Body.unitId = unitId;
            return ((AnalysisServiceSoap)(this)).PrepareReadMemberDataV2Async(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadAnalysisFileResponse AnalysisServiceSoap.ReadAnalysisFile(ReadAnalysisFileRequest request)
        {
            return base.Channel.ReadAnalysisFile(request);
        }
        
        public  byte[] ReadAnalysisFile(ProfitCredentials credentials, AnalysisReadRequest info, long offset)
        {
            ReadAnalysisFileRequest inValue = new ReadAnalysisFileRequest();
            inValue.Body = new ReadAnalysisFileRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.info = info;
            inValue.Body.offset = offset;
            ReadAnalysisFileResponse retVal = ((AnalysisServiceSoap)(this)).ReadAnalysisFile(inValue);
            return retVal.Body.ReadAnalysisFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReadAnalysisFileResponse> AnalysisServiceSoap.ReadAnalysisFileAsync(ReadAnalysisFileRequest request)
        {
            return base.Channel.ReadAnalysisFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReadAnalysisFileResponse> ReadAnalysisFileAsync(ProfitCredentials credentials, AnalysisReadRequest info, long offset)
        {
            ReadAnalysisFileRequest inValue = new ReadAnalysisFileRequest();
            inValue.Body = new ReadAnalysisFileRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.info = info;
            inValue.Body.offset = offset;
            return ((AnalysisServiceSoap)(this)).ReadAnalysisFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadAnalysisMetaDataResponse AnalysisServiceSoap.ReadAnalysisMetaData(ReadAnalysisMetaDataRequest request)
        {
            return base.Channel.ReadAnalysisMetaData(request);
        }
        
        public  AnalysisMetaDataDto ReadAnalysisMetaData(ProfitCredentials credentials, string analysisId, bool isMaintenanceMode, string directViewBufferMetaData)
        {
            ReadAnalysisMetaDataRequest inValue = new ReadAnalysisMetaDataRequest();
            inValue.Body = new ReadAnalysisMetaDataRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.analysisId = analysisId;
            inValue.Body.isMaintenanceMode = isMaintenanceMode;
            inValue.Body.directViewBufferMetaData = directViewBufferMetaData;
            ReadAnalysisMetaDataResponse retVal = ((AnalysisServiceSoap)(this)).ReadAnalysisMetaData(inValue);
            return retVal.Body.ReadAnalysisMetaDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReadAnalysisMetaDataResponse> AnalysisServiceSoap.ReadAnalysisMetaDataAsync(ReadAnalysisMetaDataRequest request)
        {
            return base.Channel.ReadAnalysisMetaDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReadAnalysisMetaDataResponse> ReadAnalysisMetaDataAsync(ProfitCredentials credentials, string analysisId, bool isMaintenanceMode, string directViewBufferMetaData)
        {
            ReadAnalysisMetaDataRequest inValue = new ReadAnalysisMetaDataRequest();
            inValue.Body = new ReadAnalysisMetaDataRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.analysisId = analysisId;
            inValue.Body.isMaintenanceMode = isMaintenanceMode;
            inValue.Body.directViewBufferMetaData = directViewBufferMetaData;
            return ((AnalysisServiceSoap)(this)).ReadAnalysisMetaDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadMemberDataResponse AnalysisServiceSoap.ReadMemberData(ReadMemberDataRequest request)
        {
            return base.Channel.ReadMemberData(request);
        }
        
        public  MemberDataBlock ReadMemberData(string environmentId, string chunkId, long offset, long size)
        {
            ReadMemberDataRequest inValue = new ReadMemberDataRequest();
            inValue.Body = new ReadMemberDataRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.chunkId = chunkId;
            inValue.Body.offset = offset;
            inValue.Body.size = size;
            ReadMemberDataResponse retVal = ((AnalysisServiceSoap)(this)).ReadMemberData(inValue);
            return retVal.Body.ReadMemberDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReadMemberDataResponse> AnalysisServiceSoap.ReadMemberDataAsync(ReadMemberDataRequest request)
        {
            return base.Channel.ReadMemberDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReadMemberDataResponse> ReadMemberDataAsync(string environmentId, string chunkId, long offset, long size)
        {
            ReadMemberDataRequest inValue = new ReadMemberDataRequest();
            inValue.Body = new ReadMemberDataRequestBody();
            inValue.Body.environmentId = environmentId;
            inValue.Body.chunkId = chunkId;
            inValue.Body.offset = offset;
            inValue.Body.size = size;
            return ((AnalysisServiceSoap)(this)).ReadMemberDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReleaseEditLockResponse AnalysisServiceSoap.ReleaseEditLock(ReleaseEditLockRequest request)
        {
            return base.Channel.ReleaseEditLock(request);
        }
        
        public  void ReleaseEditLock(ProfitCredentials credentials, string analysisId)
        {
            ReleaseEditLockRequest inValue = new ReleaseEditLockRequest();
            inValue.Body = new ReleaseEditLockRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.analysisId = analysisId;
            ((AnalysisServiceSoap)(this)).ReleaseEditLock(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReleaseEditLockResponse> AnalysisServiceSoap.ReleaseEditLockAsync(ReleaseEditLockRequest request)
        {
            return base.Channel.ReleaseEditLockAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReleaseEditLockResponse> ReleaseEditLockAsync(ProfitCredentials credentials, string analysisId)
        {
            ReleaseEditLockRequest inValue = new ReleaseEditLockRequest();
            inValue.Body = new ReleaseEditLockRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.analysisId = analysisId;
            return ((AnalysisServiceSoap)(this)).ReleaseEditLockAsync(inValue);
        }
    }
}
