using System;
using System.IO;
using System.Runtime.InteropServices;
using Jalrator.Profit.Office.Analysis;
using Guid = System.Guid;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Represents a COM class that inspects and prepares analysis files for distribution.
    /// </summary>
    [Guid("34067c31-96b4-4ae1-9a42-70de18e53d78")]
    [ProgId("JalratorProfitOffice.Analysis")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_Analysis))]
    [Serializable]
    public class Analysis : _Analysis
    {
        /// <summary>
        /// Gets the conversion info for every environment.
        /// </summary>
        /// <param name="environmentPathInUnits">The environment path in units.</param>
        public string[] GetConversionInfo(string environmentPathInUnits)
        {
            return AnalysisConversionScanner.Scan(environmentPathInUnits);
        }

        /// <summary>
        /// Prepares the distributed analysis.
        /// </summary>
        /// <param name="sourceFilePath">The source file path.</param>
        /// <param name="description">The description.</param>
        /// <param name="startupMode">The startup mode.</param>
        /// <param name="environmentId">The environment identifier.</param>
        /// <param name="systemId">The system identifier.</param>
        /// <param name="analysisId">The analysis identifier.</param>
        /// <param name="documentToken">The document token.</param>
        /// <exception cref="MessageException">SR.LagacyFormatNeedsConversion</exception>
        public string PrepareDistributedAnalysis(string sourceFilePath, string description, int startupMode, string environmentId, string systemId, string analysisId, string documentToken)
        {
            // Only .paxb sources are accepted; legacy .pax files must be converted first. The
            // extension check ignores case.
            if (!StringExtensions.EqualsAnyCase(Path.GetExtension(sourceFilePath), "." + AnalysisFileHelper.FileExtensionBinaryEncrypted))
                throw new MessageException(SR.LagacyFormatNeedsConversion);

            // A fresh GUID folder per call keeps copies with the same description from colliding
            // in the temp directory.
            var tempDirectoryName = Guid.NewGuid().ToString("N");
            var tempParentDirectoryPath = Path.Combine(Path.GetTempPath(), tempDirectoryName);
            Directory.CreateDirectory(tempParentDirectoryPath);

            var fileDescription = PathHelper.GetValidFileName(description);
            // The copy is named with the .xlsb extension so it opens as a normal binary workbook
            // once its header is restored.
            var trimmedTargetFilePath = Path.Combine(tempParentDirectoryPath, fileDescription) + "." + AnalysisFileHelper.FileExtensionBinary;

            // File.Copy throws if the target exists, which the unique folder prevents.
            File.Copy(sourceFilePath, trimmedTargetFilePath);
            // Clearing attributes such as read-only is required before ScrambleFileHeader opens
            // the file for writing.
            File.SetAttributes(trimmedTargetFilePath, FileAttributes.Normal);
            // The source is stored with a scrambled header, so this call restores the readable
            // header. It must run before the properties package is opened.
            AnalysisFileHelper.ScrambleFileHeader(trimmedTargetFilePath);

            AnalysisFileHelper.CreateDistributedAnalysisInfo(trimmedTargetFilePath, (AnalysisStartupMode)startupMode, environmentId, systemId, analysisId, documentToken);
            // The caller receives the temp path and owns the file and its folder; nothing here
            // deletes them.
            return trimmedTargetFilePath;
        }
    }
}
