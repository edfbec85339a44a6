/*
 * Queues print jobs and handles them one after another. AddPrintJob enqueues a PrintInfo and calls
 * Print, and only the caller that sets the _printing flag drains the queue. Each job's file is
 * downloaded for its environment. The file is then sent to a matching installed printer and
 * deleted, or it is printed through a dialog when no printer matches. The semaphore guards only
 * the check and set of _printing, and the queue is a ConcurrentQueue.
 */
using System;
using System.Collections.Concurrent;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.PCC
{
    internal static class PrintHandler
    {
        private static readonly ConcurrentQueue<PrintInfo> PrintQueue;
        private static readonly SemaphoreSlim Slim;

        static PrintHandler()
        {
            Slim = new SemaphoreSlim(1, 1);
            PrintQueue = new ConcurrentQueue<PrintInfo>();
        }

        public static async Task AddPrintJob(PrintInfo printJobInfo)
        {
            PrintQueue.Enqueue(printJobInfo);
            await Print();
        }

        /// <summary>
        /// True while one Print call drains the queue. It is set under Slim and cleared in a
        /// finally block, so an exception in a job does not leave it stuck at true.
        /// </summary>
        private static bool _printing;

        public static async Task Print()
        {
            await Slim.WaitAsync();

            try
            {
                if (_printing)
                {
                    // Another call is already draining the queue, so this one returns without
                    // printing anything.
                    return;
                }

                _printing = true;
            }
            finally
            {
                Slim.Release();
            }

            try
            {
                while (!PrintQueue.IsEmpty)
                {
                    if (PrintQueue.TryDequeue(out var printInfo))
                    {
                        // Download file to be printed and return its local path
                        var settings = SettingsManager.Instance.PccSettings.GetEnvironmentSetting(printInfo.EnvironmentId);
                        string localfilePath = await FileDownloader.GetFileAsync(settings, printInfo.DownloadUrl, printInfo.FileName, true);

                        // A failed download (already logged) has nothing to print.
                        if (localfilePath == null)
                        {
                            continue;
                        }

                        await Task.Delay(1000);

                        // When printername has data match it with an existing printer name
                        if (TryMatchPrinterName(out var printerName, printInfo.PrinterName))
                        {
                            await FilePrinter.Print(localfilePath, printerName, printInfo.Copies);

                            await Task.Delay(1000);

                            // Remove the temp printfile
                            FileUtil.TryDeleteDir(localfilePath);
                        }
                        else
                        {
                            // This path is also taken when PrinterName is null, and here the
                            // downloaded file is not deleted.
                            await FilePrinter.PrintWithDialog(printInfo.PrinterName, localfilePath);
                        }
                    }
                }
            }
            finally
            {
                _printing = false;
            }
        }

        /// <summary>
        /// Enumerates installed printers through the WMI class Win32_Printer. It returns the first
        /// printer whose name appears inside the requested name. For network printers, only the
        /// part after the last backslash is compared. For example, an installed \\srv\Lab1 is
        /// trimmed to Lab1, so a request for \\other\Lab1 matches it and \\srv\Lab1 is returned.
        /// </summary>
        public static bool TryMatchPrinterName(out string printerName, string printer)
        {
            ManagementObjectSearcher printerQuery = new ManagementObjectSearcher("SELECT * from Win32_Printer");

            foreach (ManagementObject installedPrinter in printerQuery.Get())
            {
                var installedPrinterName = installedPrinter.GetPropertyValue("Name").ToString();

                if (Convert.ToBoolean(installedPrinter.GetPropertyValue("Network")))
                {
                    installedPrinterName = installedPrinterName.Substring(installedPrinterName.LastIndexOf('\\') + 1);
                }

                // A null requested name matches no printer.
                if (printer != null && printer.Contains(installedPrinterName))
                {
                    // Returns the full WMI name, not the trimmed one used for matching.
                    printerName = installedPrinter.GetPropertyValue("Name").ToString();
                    return true;
                }
            }

            printerName = null;
            return false;
        }
    }

    /// <summary>
    /// Data for one queued job. Print reads EnvironmentId to choose download settings, DownloadUrl
    /// and FileName to fetch the file, and PrinterName and Copies to print it.
    /// </summary>
    internal class PrintInfo
    {
        public int Copies { get; set; }
        public string PrinterName { get; set; }
        public string DownloadUrl { get; set; }
        public string FileName { get; set; }
        public string EnvironmentId { get; set; }
    }
}
