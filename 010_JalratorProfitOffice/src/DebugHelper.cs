/*
 * These debug switches combine the IsInDebugMode flag with per-feature environment variables.
 * DeleteFile is a file delete that rethrows any failure with the path in the message.
 */
using System;
using System.IO;

namespace Jalrator.Profit.Office
{
    public static class DebugHelper
    {
        public static readonly bool IsInDebugMode;

        public static void DeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, so its cause survives
                // alongside the path.
                throw new Exception("Failed to delete file: " + filePath, e);
            }
        }

        public static bool IsDebugBreakDocGen
        {
            // Each switch needs IsInDebugMode to be true and the variable to be exactly "1",
            // looked up in user scope first and then in machine scope.
            get { return
                DebugHelper.IsInDebugMode == true &&
                EnvironmentHelper.GetSystemEnvironmentVariable("JalratorDocGenDebugBreak") == "1"; }
        }

        public static bool IsDebuggingAnalysis
        {
            get { return
                DebugHelper.IsInDebugMode == true &&
                EnvironmentHelper.GetSystemEnvironmentVariable("JalratorAnalysisDebug") == "1"; }
        }

        public static bool IsDebuggingDocGen
        {
            get { return
                DebugHelper.IsInDebugMode == true &&
                EnvironmentHelper.GetSystemEnvironmentVariable("JalratorDocGenDebug") == "1"; }
        }
    }
}
