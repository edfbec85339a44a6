/*
 * Replaces the process-wide ServicePointManager certificate validation callback.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Jalrator.Profit.Office.Client.Insite
{
    static internal class BadCertificateHandler
    {
        public static void IgnoreBadCertificates()
        {
            ServicePointManager.ServerCertificateValidationCallback = AcceptValidCertificates;
        }

        private static bool AcceptValidCertificates(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when no SSL policy errors were reported; any error
            // rejects it.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
