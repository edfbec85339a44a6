/*
 * Gives the program a display title, computed once and cached, and opens documents or URLs with
 * the platform's default handler.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Jalrator.Profit.Office
{
    public static class ProcessHelper
    {
        private static string _processTitle;

        public static string GetProcessTitle()
        {
            if (_processTitle == null)
            {
                _processTitle = GetProcessTitleInternal();
            }

            return _processTitle;
        }

        /// <summary>
        /// Opens a document or URL with the shell's default handler. Off Windows (Mono) that is
        /// xdg-open, called directly since Mono's shell execute does not reach it.
        /// </summary>
        public static Process Open(string pathOrUrl)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return Process.Start(pathOrUrl);

            // The double quotes keep a path with spaces as one argument to xdg-open.
            return Process.Start("xdg-open", "\"" + pathOrUrl + "\"");
        }

        /// <summary>
        /// Falls back in this order: entry assembly title, entry assembly product, main module
        /// product name, then the executable file name without extension. Empty values are skipped
        /// at each step.
        /// </summary>
        private static string GetProcessTitleInternal()
        {
            Assembly assembly = Assembly.GetEntryAssembly();

            if (assembly != null)
            {
                AssemblyTitleAttribute titleAttribute = assembly.GetCustomAttribute<AssemblyTitleAttribute>();

                if (titleAttribute != null && string.IsNullOrEmpty(titleAttribute.Title) == false)
                {
                    return titleAttribute.Title;
                }

                AssemblyProductAttribute productAttribute = assembly.GetCustomAttribute<AssemblyProductAttribute>();

                if (productAttribute != null && string.IsNullOrEmpty(productAttribute.Product) == false)
                {
                    return productAttribute.Product;
                }
            }

            // The main module is the only source left when there is no entry assembly or neither
            // attribute is set.
            ProcessModule mainModule = Process.GetCurrentProcess().MainModule;

            if (string.IsNullOrEmpty(mainModule.FileVersionInfo.ProductName) == false)
            {
                return mainModule.FileVersionInfo.ProductName;
            }

            return Path.GetFileNameWithoutExtension(mainModule.FileName);
        }
    }
}
