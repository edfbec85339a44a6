/*
 * Holds a three-part client version that starts from constants and can be changed afterwards, and
 * renders it as a System.Version or as a short display string.
 */
using System;
using System.Linq;

namespace Jalrator.Profit.Office.Client
{
    public class ClientVersion
    {
        private const int _clientPreNumber = 2026;
        private const int _clientVersionNumber = 8;
        private const string _clientPatchNumber = "01";

        public int PreNumber { get; set; }
        public int Version { get; set; }
        public string Patch { get; set; }

        public ClientVersion()
        {
            PreNumber = _clientPreNumber;
            Version = _clientVersionNumber;
            Patch = _clientPatchNumber;
        }

        public Version ToVersion()
        {
            // Only the digit characters of Patch are parsed: "01" gives 1 and "1b2" gives 12. A
            // Patch with no digits makes int.Parse throw FormatException.
            return new Version(PreNumber, Version, int.Parse(new string(Patch.Where(char.IsDigit).ToArray())));
        }

        public override string ToString()
        {
            // PreNumber is left out and Patch is kept as text, so the defaults display as 8.01.
            return string.Format("{0}.{1}", Version, Patch);
        }
    }
}
