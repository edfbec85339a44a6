/*
 * Converts the client's ProfitCredentials into each service proxy's own ProfitCredentials type,
 * copying environment name, user name, password and security token field by field. The proxy types
 * are distinct classes, so client credentials can't be passed to either service directly.
 */
using Jalrator.AnalysisServiceReference;

namespace Jalrator.Profit.Office.Client
{
    internal static class ProxyExtensions
    {
        /// <summary>
        /// The unqualified ProfitCredentials parameter resolves to the type in this namespace,
        /// which takes precedence over the one brought in by the using directive.
        /// </summary>
        public static Jalrator.AnalysisServiceReference.ProfitCredentials ToAnalysisCredentials(this ProfitCredentials credentials)
            => new Jalrator.AnalysisServiceReference.ProfitCredentials
            {
                EnvironmentName = credentials.EnvironmentName,
                Password = credentials.Password,
                SecurityToken = credentials.SecurityToken,
                UserName = credentials.UserName
            };

        public static Jalrator.DocGenServiceReference.ProfitCredentials ToDocGenCredentials(this ProfitCredentials credentials)
            => new Jalrator.DocGenServiceReference.ProfitCredentials
            {
                EnvironmentName = credentials.EnvironmentName,
                Password = credentials.Password,
                SecurityToken = credentials.SecurityToken,
                UserName = credentials.UserName
            };
    }
}
