/*
 * Creates a WebClient that sends its requests through the environment's configured proxy.
 */
using System.Net;
using Jalrator.Profit.Office.Client;
namespace Jalrator.Profit.Office.Update
{
    internal static class UpdateConnection
    {
        internal static WebClient CreateConnection(EnvironmentSetting settings)
        {
            return new WebClient { Proxy = settings.GetWebProxy() };
        }
    }
}
