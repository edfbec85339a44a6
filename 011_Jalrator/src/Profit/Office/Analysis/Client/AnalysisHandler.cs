/*
 * Builds handler data for an analysis from command-line style arguments. GetHandler picks a
 * handler by its exact, case-sensitive name, reads the values that handler needs from the
 * ArgumentsParser, and passes them to an AnalysisClient created for the environment at
 * construction.
 */
using Jalrator.AnalysisServiceReference;
using Jalrator.Profit.Office.Analysis;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Client.UI;

namespace Jalrator.Profit.Office.Analysis.Client
{
    public class AnalysisHandler
    {
        private readonly ArgumentsParser _parser;
        private readonly AnalysisClient _client;

        public AnalysisHandler(ArgumentsParser parser, string environment)
        {
            _parser = parser;
            _client = new AnalysisClient(environment, PccHelper.GetEnvironmentSettings(environment));
        }

        /// <summary>
        /// Unknown handler names, including names that differ only in case, give an empty string
        /// rather than an error.
        /// </summary>
        public string GetHandler(string handler, string description)
        {
            switch (handler)
            {
                case "socialeanalyse":
                    return GetSocialAnalysisHandler(description);
                case "bezettingsanalyse":
                    return GetBezettingsAnalysisHandler(description);
                default:
                    return "";
            }
        }

        private string GetBezettingsAnalysisHandler(string description)
        {
            // kalender and formatie default to false, and an unparsable value also leaves them
            // false because bool.TryParse sets its output to false on failure.
            var showCalendar = false;
            var showEffort = false;

            // A missing required argument raises a MessageException with a Dutch message, and the
            // parser matches argument names case-insensitively.
            if (!_parser.TryGetValue("vandatum", out string vanDatum))
                throw new MessageException("Het 'vandatum' argument ontbreekt.");

            if (!_parser.TryGetValue("totdatum", out string totDatum))
                throw new MessageException("Het 'totdatum' argument ontbreekt.");

            // Both values are optional here and are passed on as null when absent.
            _parser.TryGetValue("periodetabel", out string periodExtId);
            _parser.TryGetValue("werkgever", out string employerName);

            if (_parser.TryGetValue("kalender", out var showCalendarStr))
                bool.TryParse(showCalendarStr, out showCalendar);

            if (_parser.TryGetValue("formatie", out var showEffortStr))
                bool.TryParse(showEffortStr, out showEffort);

            return _client.GetBezettingsAnalysisHandler(description, vanDatum, totDatum, periodExtId, employerName, showCalendar, showEffort);
        }

        private string GetSocialAnalysisHandler(string description)
        {
            // Both arguments are required for this handler, unlike in the bezettingsanalyse
            // handler.
            if (!_parser.TryGetValue("werkgever", out string employerName))
                throw new MessageException("Het 'Werkgever' argument ontbreekt.");

            if (!_parser.TryGetValue("periodetabel", out string periodextid))
                throw new MessageException("Het 'Periodetabel' argument ontbreekt.");

            return _client.GetSocialAnalysisHandler(description, employerName, periodextid);
        }
    }
}
