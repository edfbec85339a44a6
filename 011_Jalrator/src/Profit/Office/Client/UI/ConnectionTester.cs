/*
 * Checks a Profit connection for one environment and returns the parsed version information. It
 * calls TestConnection and turns any Error element into a Dutch ProfitConnectionException. It then
 * checks the Insite URL when one is configured, and finally compares the reported service and OSC
 * versions with the constants here. Any failed step throws, so a returned element means every
 * check passed.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;

namespace Jalrator.Profit.Office.Client.UI
{
    public class ConnectionTester
    {
        private EnvironmentSetting _settings;

        private const string ServiceVersion = "2";
        private const string OSCVersion = "4";

        /// <summary>
        /// Set to true only when the error mentions an expired token; nothing here resets it, so it
        /// stays true for later calls on the same instance.
        /// </summary>
        public bool ReAuth { get; set; }

        public ConnectionTester()
        {
            // Uses the setting returned by the parameterless GetEnvironmentSetting call.
            _settings = SettingsManager.Instance.PccSettings.GetEnvironmentSetting();
        }

        public ConnectionTester(EnvironmentSetting settings)
        {
            _settings = settings;
        }

        public XElement TestConnectionAndGetVersionInfo()
        {
            using (var client = new OSCClient(_settings))
            {
                var result = client.TestConnection();
                var xResult = XElement.Parse(result);
                if (xResult.Element("Error") != null && !string.IsNullOrEmpty(xResult.Element("Error").Value))
                {
                    // The error is lower-cased and searched for the known phrases in this order.
                    // The first match picks the message, and an unrecognised error gives the
                    // general connection message.
                    var error = xResult.Element("Error").Value.ToLowerInvariant();
                    if (error.IndexOf("invalid username and/or password.") >= 0)
                    {
                        error = "Gebruikersnaam en/of wachtwoord is ongeldig";
                    }
                    else if (error.IndexOf("app connector is blocked") >= 0)
                    {
                        error = "De app connector 'Profit Communication Center' is geblokkeerd";
                    }
                    else if (error.IndexOf("login not found") >= 0)
                    {
                        error = "App connector koppeling niet gevonden, koppel de 'Profit Communication Center' opnieuw";
                    }
                    else if (error.IndexOf("token expired") >= 0)
                    {
                        ReAuth = true;
                        error = "De geldigheid van de koppeling van de Profit Communication Center is verlopen.";
                    }
                    else
                    {
                        error = $"Er kon geen verbinding met Profit gemaakt worden";
                    }
                    throw new ProfitConnectionException(error);
                }

                if (!string.IsNullOrEmpty(_settings.InsiteSite))
                {
                    // Skipped when no Insite site is set; otherwise the reply must contain a
                    // UrlValid element equal to "true", compared case-insensitively.
                    var isUrlValid = XElement.Parse(client.ValidateInSiteUrl(_settings.InsiteSite, false));

                    if (isUrlValid.Element("UrlValid") == null || !isUrlValid.Element("UrlValid").Value.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw new ProfitConnectionException("De InSite url is niet bekend binnen Profit.");
                    }
                }
                // A missing or differing version element counts as a mismatch; missing Profit version
                // elements are then read as empty.
                if (xResult.Element("ServiceVersion") == null || xResult.Element("ServiceVersion").Value != ServiceVersion ||
                    xResult.Element("OSCVersion") == null || xResult.Element("OSCVersion").Value != OSCVersion)
                {
                    var profitVersion = (string)xResult.Element("ProfitVersion");
                    var profitSubVersion = (string)xResult.Element("ProfitSubVersion");
                    var profitBuild = (string)xResult.Element("ProfitBuild");
                    var profitUpdate = (string)xResult.Element("ProfitUpdate");
                    // The local version shown in the message is the product version of the
                    // assembly that contains SettingsManager.
                    var version = FileVersionInfo.GetVersionInfo(typeof(SettingsManager).Assembly.Location).ProductVersion;

                    throw new ProfitConnectionException(
                        string.Format(
                            "De Profit versie ({0}.{1}.{2}.{3}) komt niet overeen met de versie van de Profit Communication Center ({4}).",
                            profitVersion, profitSubVersion, profitBuild, profitUpdate, version));
                }

                return xResult;
            }
        }
    }
}
