/*
 * Converts between AnalysisStartupInfo and the DistributedAnalysisInfo base, which can also be
 * restored from a data string. One constructor copies startup values into the base, and
 * CreateStartupInfo rebuilds a startup info that is marked as distributed.
 */
using System;

using Jalrator.Profit.Office;

namespace Jalrator.Profit.Office.Analysis.Client
{
    /// <summary>
    /// Extends <see cref="DistributedAnalysisInfo"/> with client side functionality.
    /// </summary>
    public class DistributedAnalysisInfoClient : DistributedAnalysisInfo
    {
        #region Construction

        public DistributedAnalysisInfoClient(string data) : base(data)
        {
        }

        public DistributedAnalysisInfoClient(AnalysisStartupInfo startupInfo) : base(
            startupInfo.StartupMode, startupInfo.EnvironmentId, startupInfo.SystemId, startupInfo.AnalysisId,
            startupInfo.DocumentToken, startupInfo.IsUnattended, startupInfo.IsGenerated)
        {
            // In-memory view metadata and handler data are copied only when the startup info
            // provides them, while member filter data is copied unconditionally.
            if (startupInfo.TryGetInMemoryViewMetaData(out string metaData))
                InMemoryViewMetaData = metaData;

            if (startupInfo.TryGetHandlerData(out string handlerData))
                HandlerData = handlerData;

            MemberFilterData = startupInfo.GetMemberFilterData();
        }

        #endregion
        #region Methods

        public AnalysisStartupInfo CreateStartupInfo()
        {
            // Optional parts are set only when they are non-empty or non-null, and DocumentToken
            // is assigned after construction.
            var result = new AnalysisStartupInfo(EnvironmentId, SystemId, AnalysisId, StartupMode, false, IsUnattended, IsGenerated);
            result.IsDistributed = true;

            if (!String.IsNullOrEmpty(InMemoryViewMetaData))
                result.SetInMemoryViewMetaData(InMemoryViewMetaData);

            if (!String.IsNullOrEmpty(HandlerData))
                result.SetHandlerData(HandlerData);

            if (MemberFilterData != null)
                result.SetMemberFilterData(MemberFilterData);

            result.DocumentToken = DocumentToken;
            return result;
        }

        #endregion
    }
}
