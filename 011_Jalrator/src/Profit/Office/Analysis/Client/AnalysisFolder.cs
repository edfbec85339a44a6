/*
 * Gives each analysis download its own subfolder of a fixed folder under the user's temp path, and
 * removes subfolders that have expired. Create first schedules cleanup, then creates a new
 * subfolder named by a UniqueTimestamp id, and cleanup later parses those names back into
 * timestamps to judge their age. Deletion failures are logged rather than thrown.
 */
using Jalrator.Profit.Office;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Jalrator.Profit.Office.Analysis.Client
{
    /// <summary>
    /// Contains all analysis files that need to be separate from other analysis files.
    /// </summary>
    public class AnalysisFolder
    {
        /// <summary>
        /// Computed once, when the type is first used, and shared by all instances and by the
        /// cleanup.
        /// </summary>
        private static readonly string _analysisTempPath = GetAnalysisTempPath();

        private string _folderPath;

        #region Construction

        private AnalysisFolder(string folderName)
        {
            _folderPath = Path.Combine(_analysisTempPath, folderName);
        }

        #endregion
        #region Static

        public static AnalysisFolder Create()
        {
            // Runs before the new folder exists, so the folder about to be created is not in the
            // list handed to cleanup.
            CleanupAnalysisTempPath();

            var folderName = new UniqueTimestamp().Id;
            var result = new AnalysisFolder(folderName);
            Directory.CreateDirectory(result.FolderPath);

            return result;
        }

        private static void CleanupAnalysisTempPath()
        {
            if (!Directory.Exists(_analysisTempPath))
                return;

            // GetDirectories is blocking, perform the CleanupAnalysisTempPath in a separate thread.
            var downloadFolderPaths = Directory.GetDirectories(_analysisTempPath);
            if (downloadFolderPaths.Length > 0)
            {
                Task.Run(() =>
                {
                    CleanupAnalysisTempPath(downloadFolderPaths);
                });
            }
        }

        /// <summary>
        /// Deletes only folders whose names parse as a UniqueTimestamp and that are older than
        /// OfficeConstants.TempFileExpiration; all other folders are left in place.
        /// </summary>
        private static void CleanupAnalysisTempPath(IEnumerable<string> downloadFolderPaths)
        {
            foreach (var path in downloadFolderPaths)
            {
                if (UniqueTimestamp.TryParse(Path.GetFileNameWithoutExtension(path), out var timestamp))
                {
                    if (timestamp.ElapsedTime > OfficeConstants.TempFileExpiration)
                    {
                        TryDeletePath(path);
                    }
                }
            }
        }

        private static string GetAnalysisTempPath()
        {
            return Path.Combine(Path.GetTempPath(), OfficeConstants.AnalysisTempFolderName);
        }

        /// <summary>
        /// Deletes recursively and passes any exception to the event log instead of letting it
        /// propagate, so both cleanup and TryDelete carry on after a failed delete.
        /// </summary>
        private static void TryDeletePath(string path)
        {
            try
            {
                Directory.Delete(path, true);
            }
            catch (Exception ex)
            {
                ExceptionHandlerEventLog.Handle(ex);
            }
        }

        #endregion
        #region Methods

        public void TryDelete()
        {
            TryDeletePath(_folderPath);
        }

        #endregion
        #region Properties

        public string FolderPath
        {
            get { return _folderPath; }
        }

        #endregion
    }
}
