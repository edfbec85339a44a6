using System;
using System.IO;

namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Provides special encoding/decoding methods for Analysis files.
	/// </summary>
	public static class AnalysisFileHelper
	{
        /// <summary>
        /// The legacy analysis file extensions.
        /// </summary>
        public static string FileExtensionLegacy = "xls";

        /// <summary>
        /// The binary analysis file extension.
        /// </summary>
        public static string FileExtensionBinary = "xlsb";

        /// <summary>
        /// The legacy encrypted analysis file extension.
        /// </summary>
        public static string FileExtensionLegacyEncrypted = "pax";

        /// <summary>
        /// The binary encrypted analysis file extension.
        /// </summary>
        public static string FileExtensionBinaryEncrypted = "paxb";

        /// <summary>
        /// All analysis file extension in priority order.
        /// </summary>
        public static string[] FileExtensions = new[]
        {
            FileExtensionBinaryEncrypted,
            FileExtensionLegacyEncrypted,
            FileExtensionBinary,
            FileExtensionLegacy,
        };

        /// <summary>
        /// Creates and distribute the analysis info.
        /// </summary>
        /// <param name="targetFilePath">The analysis target file path.</param>
        /// <param name="startupMode">The startup mode.</param>
        /// <param name="environmentId">The environment identifier.</param>
        /// <param name="systemId">The system identifier.</param>
        /// <param name="analysisId">The analysis identifier.</param>
        /// <param name="documentToken">The document token.</param>
        public static void CreateDistributedAnalysisInfo(string targetFilePath, AnalysisStartupMode startupMode, string environmentId, string systemId, string analysisId, string documentToken)
        {
            // Only Publish marks the info as distributed; Generate and Edit pass false.
            var distribute = startupMode == AnalysisStartupMode.Publish;
            var info = new DistributedAnalysisInfo(startupMode, environmentId, systemId, analysisId, documentToken, distribute, false);
            CreateDistributedAnalysisInfo(targetFilePath, info);
        }

        /// <summary>
        /// Creates and distribute the analysis info.
        /// </summary>
        /// <param name="targetFilePath">The analysis target file path.</param>
        /// <param name="info">The info.</param>
        public static void CreateDistributedAnalysisInfo(string targetFilePath, DistributedAnalysisInfo info)
        {
            // The file is opened writable and the property is written before disposal, so the file
            // must not be scrambled while this package is open.
            using (var package = OfficeDocumentPropertiesPackage.Open(targetFilePath, true))
            {
                package[OfficeConstants.PropertyNameAnalysisInfo] = info.GetDataBase64();
            }
        }

        /// <summary>
        /// Scrambles an analysis file so that it contains no recognizable file header.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public static void ScrambleFileHeader(string filePath)
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                // modify the first 1024 bytes (while also limiting to file length)
                var count = (int)Math.Min(fileStream.Length, 1024);
                var buf = new byte[count];
                // A single Read is assumed to fill the buffer; if it returns fewer bytes, the tail
                // of buf stays zero and is still written back.
                fileStream.Read(buf, 0, count);
                ScrambleFileHeaderData(buf);
                // The position is reset so the scrambled bytes replace the originals in place
                // rather than being appended.
                fileStream.Position = 0;
                fileStream.Write(buf, 0, count);
            }
        }

        /// <summary>
        /// Scrambles the file header data.
        /// </summary>
        /// <param name="buf">The header data to scramble.</param>
        public static void ScrambleFileHeaderData(byte[] buf)
        {
            // modify the first 1024 bytes (while also limiting to file length)
            var count = Math.Min(buf.Length, 1024);
            // The key byte is (77 + 3n) mod 255, for example n = 0 gives 77 and n = 60 gives 257
            // mod 255 = 2. Because XOR is its own inverse, the same call both scrambles and
            // unscrambles.
            for (var n = 0; n < count; n++)
            {
                // apply a "ciphering method" that changes every single one of the header bytes, which creates a big mess
                buf[n] ^= (byte)((77 + 3 * n) % 255);
            }
        }
	}
}
