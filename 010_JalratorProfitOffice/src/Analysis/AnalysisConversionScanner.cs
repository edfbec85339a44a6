using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Provides a way to scan an environment for analyses files and inspect the target conversion mode.
    /// </summary>
    internal static class AnalysisConversionScanner
    {
        #region Private Identifiers

        /// <summary>
        /// The conversion identifier used to indicate that no conversion information could be retrieved.
        /// </summary>
        private const string _conversionIdError = "error";

        /// <summary>
        /// The conversion identifier that indicates an analysis file is not binary.
        /// </summary>
        private const string _conversionIdXls = "xls";

        #endregion Private Identifiers


        #region RegEx

        /// <summary>
        /// Regular expression used to scan analysis file names.
        /// </summary>
        private static Regex _analysisFileNameRegex = new Regex(
            @"^Jalrator([0-9a-f]{32})$",
            RegexOptions.Singleline | RegexOptions.IgnoreCase);

        #endregion RegEx

        #region Scan

        /// <summary>
        /// Scans all environments in the specified environment path for artifacts that may require conversion.
        /// </summary>
        /// <param name="environmentPathInUnits">The path to a directory containing environments.</param>
        /// <returns>Text records of the format Id;Conversion for every artifact found.</returns>
        public static string[] Scan(string environmentPathInUnits)
        {
            // Records are collected across all environments in directory order; an environment
            // without an AnalysisSource folder adds nothing, so an empty array is a valid result.
            var result = new List<string>();

            // Only the immediate subdirectories are treated as environments; a missing root path
            // throws here and is not caught, unlike per-file failures.
            foreach (var environmentPath in Directory.GetDirectories(environmentPathInUnits))
            {
                ScanAnalysisFolder(environmentPath, result);
            }

            return result.ToArray();
        }

        #endregion Scan

        #region Inspect Conversion ID

        /// <summary>
        /// Gets the conversion identifier for the specified analysis file path.
        /// </summary>
        /// <param name="filePath">The path to the analysis file.</param>
        private static string GetConversionId(string filePath)
        {
            // A failure on one file must not abort the whole scan, so it is logged and reported as
            // the error identifier instead.
            try
            {
                return GetConversionIdCore(filePath);
            }
            catch (Exception ex)
            {
                // Data.Add throws if the key already exists, so an exception that already carries
                // this key would escape from the catch block.
                ex.Data.Add("Conversion file path", filePath);

                ExceptionHandlerEventLog.Handle(ex);
            }

            return _conversionIdError;
        }

        /// <summary>
        /// Gets the conversion identifier for the specified analysis file path.
        /// </summary>
        /// <param name="filePath">The path to the analysis file.</param>
        private static string GetConversionIdCore(string filePath)
        {
            // Only names ending in "b" (the paxb form) carry conversion settings; every other
            // matched file is reported as xls without being opened.
            if (!filePath.EndsWith("b", StringComparison.OrdinalIgnoreCase))
            {
                // format does not supoort the new format
                return _conversionIdXls;
            }
            // The whole file is read into memory because the stored header is scrambled and must
            // be restored before it can be parsed as a package.
            var fileContent = File.ReadAllBytes(filePath);
            // The scramble is an XOR with a fixed sequence, so applying it again to stored bytes
            // restores the original header.
            AnalysisFileHelper.ScrambleFileHeaderData(fileContent);

            using (var ms = new MemoryStream(fileContent, false))
            using (var package = OfficeDocumentPropertiesPackage.Open(ms))
            {
                var settings = package[AnalysisConversionSettings.SettingsPropertyName];
                // A binary file with no settings property is reported as conversion "0" rather
                // than as an error.
                if (string.IsNullOrEmpty(settings))
                    return "0";

                return AnalysisConversionSettings.ImportFromString(settings).Conversion.ToString();
            }
        }
        #endregion Inspect Conversion ID

        #region Folder/File Scanning

        /// <summary>
        /// Scans the analysis folder.
        /// </summary>
        /// <param name="systemPath">The system path.</param>
        /// <param name="result">The result.</param>
        private static void ScanAnalysisFolder(string systemPath, List<string> result)
        {
            var analysisFolderPath = Path.Combine(systemPath, "AnalysisSource");
            if (!Directory.Exists(analysisFolderPath))
                return;

            // The pattern "*.pax?" matches both .pax and .paxb files, so legacy and binary
            // encrypted analyses are scanned together.
            foreach (var analysisFilePath in Directory.GetFiles(analysisFolderPath, "*.pax?"))
            {
                var match = _analysisFileNameRegex.Match(Path.GetFileNameWithoutExtension(analysisFilePath));
                if (!match.Success)
                    continue;

                // Group 1 is the 32 hex digits after the "Jalrator" prefix, matched
                // case-insensitively, so the id keeps the case used in the file name.
                var id = match.Groups[1].Value;
                result.Add(id + ";" + GetConversionId(analysisFilePath));
            }
        }
        #endregion Folder/File Scanning

    }
}
