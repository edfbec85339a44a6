/*
 * Writes entries to the Windows event log under a source named after the running program. The
 * first time that source is missing, it is registered in the Application log.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Jalrator.Profit.Office
{
    public class EventLogHelper
    {
        private static string _processTitle;

        public static void WriteEntry(string text, EventLogEntryType entryType)
        {
            // The title is computed once and reused for every later entry.
            if (_processTitle == null)
            {
                _processTitle = GetProcessTitle();
            }

            if (EventLog.SourceExists(_processTitle) == false)
            {
                EventLog.CreateEventSource(_processTitle, "Application");
            }

            EventLog.WriteEntry(_processTitle, text, entryType);
        }

        /// <summary>
        /// Tries the entry assembly's non-empty title first, then the main module's product name,
        /// then the executable's file name without extension. GetEntryAssembly can return null, for
        /// example when the process was started from unmanaged code.
        /// </summary>
        private static string GetProcessTitle()
        {
            Assembly assembly = Assembly.GetEntryAssembly();

            if (assembly != null)
            {
                AssemblyTitleAttribute titleAttribute = assembly.GetCustomAttribute<AssemblyTitleAttribute>();

                if (titleAttribute != null && string.IsNullOrEmpty(titleAttribute.Title) == false)
                {
                    return titleAttribute.Title;
                }
            }

            ProcessModule mainModule = Process.GetCurrentProcess().MainModule;

            if (mainModule.FileVersionInfo.ProductName != null)
            {
                return mainModule.FileVersionInfo.ProductName;
            }

            return Path.GetFileNameWithoutExtension(mainModule.FileName);
        }
    }
}
