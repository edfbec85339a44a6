using System;
using System.Collections.Generic;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// The contexts in which the server validates client versions, each naming the assemblies
    /// whose versions the client reports, and the statuses the server answers with.
    /// </summary>
    public static class VersionValidation
    {
        public const string ContextIdPccTool = "PccTool";
        public const string ContextIdAnalysisAddin = "AnalysisAddin";

        public const string ValidationStatusError = "Error";
        public const string ValidationStatusWarning = "Warning";

        private static readonly Dictionary<string, Context> _contexts = new Dictionary<string, Context>(StringComparer.OrdinalIgnoreCase)
        {
            { ContextIdPccTool, new Context(ContextIdPccTool, "JalratorProfitOfficePCC", "JalratorProfitOfficeUpdate", "JalratorProfitOfficeClient", "JalratorProfitOffice") },
            { ContextIdAnalysisAddin, new Context(ContextIdAnalysisAddin, "JalratorProfitOfficeAnalysis", "JalratorProfitOfficeClient", "JalratorProfitOffice") },
        };

        public static bool TryGetContext(string contextId, out Context context)
        {
            return _contexts.TryGetValue(contextId ?? string.Empty, out context);
        }

        public class Context
        {
            public Context(string contextId, params string[] clientInfos)
            {
                ContextId = contextId;
                ClientInfos = clientInfos;
            }

            public string ContextId { get; }

            /// <summary>
            /// The names of the client assemblies whose versions are reported.
            /// </summary>
            public string[] ClientInfos { get; }
        }
    }
}
