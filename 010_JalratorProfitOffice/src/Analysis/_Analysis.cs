using System;
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Defines the logic for Analysis.
    /// </summary>
    [Guid("632251d6-3cad-45a5-8fc6-bbc9156a00c9")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _Analysis
    {
        /// <summary>
        /// Scans the specified environment paths for all analyses and tells if they are of a valid format version.
        /// </summary>
        /// <param name="environmentPathInUnits">The environment path in units.</param>
        [DispId(2)]
        string[] GetConversionInfo(string environmentPathInUnits);

        /// <summary>
        /// Modifies an already prepared analysis file, according to the given parameters.
        /// </summary>
        /// <param name="sourceFilePath">The path to the file to modify.</param>
        /// <param name="description">The file description.</param>
        /// <param name="startupMode">The startup mode.</param>
        /// <param name="environmentId">The environment id.</param>
        /// <param name="systemId">The system id.</param>
        /// <param name="analysisId">The analysis id.</param>
        /// <param name="documentToken">The document token.</param>
        /// <exception cref="MessageException"></exception>
        [DispId(1)]
        string PrepareDistributedAnalysis(string sourceFilePath, string description, int startupMode, string environmentId, string systemId, string analysisId, string documentToken);
    }
}
