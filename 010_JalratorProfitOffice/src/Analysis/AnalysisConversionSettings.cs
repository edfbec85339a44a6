using System;
using System.Xml.Linq;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Provides analysis conversion settings.
    /// </summary>
    internal class AnalysisConversionSettings
    {
        /// <summary>
        /// Gets the conversion type.
        /// </summary>
        public int Conversion { get; set; }

        #region Settings Properties

        /// <summary>
        /// The minimum settings version supported by this version of the code.
        /// </summary>
        private const int _minSupportedVersion = 1;

        /// <summary>
        /// The maximum settings version supported by this version of the code.
        /// </summary>
        private const int _maxSupportedVersion = 1;

        /// <summary>
        /// The name of the property used for analysis conversion settings.
        /// </summary>
        public const string SettingsPropertyName = "c283388fab18407d9df6104194d32145";
        #endregion Settings Properties

        #region Load/Save
        
        /// <summary>
        /// The name of the extension setings root element.
        /// </summary>
        public const string RootName = "Settings";

        /// <summary>
        /// The name of the root element.
        /// </summary>
        private const string _nameRoot = "Settings";

        /// <summary>
        /// The name of the version attribute.
        /// </summary>
        private const string _nameVersion = "version";

        /// <summary>
        /// The name of the conversion element.
        /// </summary>
        private const string _nameConversion = "Conversion";

        /// <summary>
        /// Exports the settings to a string.
        /// </summary>
        public string ExportToString()
        {
            // Export always writes the maximum supported version, so whatever is written here can
            // be read back by ImportFromString.
            return new XElement(
                _nameRoot,
                new XAttribute(_nameVersion, _maxSupportedVersion),
                new XElement(_nameConversion, Conversion))
                .ToString();
        }

        /// <summary>
        /// Imports settings from a string.
        /// </summary>
        /// <param name="data">The data.</param>
        public static AnalysisConversionSettings ImportFromString(string data)
        {
            // Malformed XML, a non-numeric version or a missing Conversion element all throw here;
            // the scanner turns any of these into the error identifier.
            var root = XElement.Parse(data);

            var versionAttribute = root.Attribute(_nameVersion);
            if (versionAttribute == null)
                throw new Exception("Missing version attribute.");

            var version = int.Parse(versionAttribute.Value);
            // With both bounds at 1, any version other than 1 is rejected; raising the maximum
            // also changes the version Export writes.
            if (version < _minSupportedVersion || version > _maxSupportedVersion)
                throw new Exception("Unsupported version: " + version);

            return new AnalysisConversionSettings
            {
                Conversion = int.Parse(root.Element(_nameConversion).Value)
            };
        }
        #endregion Load/Save
    }
}
