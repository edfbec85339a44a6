/*
 * Appends text entries to one log file under the user's roaming application data folder, at
 * ApplicationData combined with DataFolderName and FileName. WriteErrorLog formats an exception
 * with the current time, its message and its full ToString text; the string overloads first wrap
 * the text in a PccBaseException. WriteLogMessage creates the folder when needed. Once the file
 * exceeds MaxLogFileSize, it calls TrimLogFile to keep roughly the last half before appending.
 */
using System;
using System.IO;
using System.Text;

namespace Jalrator.Profit.Office.Client
{
    public class WriteLog
    {
        /// <summary>
        /// 10 * 1024 * 1024 is 10,485,760 bytes, so a trim keeps the last 5,242,880 bytes.
        /// </summary>
        const long MaxLogFileSize = 10 * 1024 * 1024;

        public const string SiteDataFolder = "Profit Communication Center";
        public const string ServiceDataFolder = "Profit Communication Center Services";
        public const string DataFolderName = "Jalrator Software\\OSCSettings\\";
        public const string EmptyVDirName = "[root]";
        public const string TemporaryDataFolder = "Profit Temporary Files";
        public const string FileName = "Pcc.log";

        public static void WriteErrorLog(string message)
        {
            WriteErrorLog(new PccBaseException(message));
        }

        public static void WriteErrorLog(string message, Exception innerException)
        {
            WriteErrorLog(new PccBaseException(message, innerException));
        }

        public static void WriteErrorLog(Exception exception)
        {
            var logEntry = new StringBuilder();
            logEntry.AppendLine();
            // The time is written before the date, both in the current culture's long formats, and
            // DateTime.Now is read separately for each.
            logEntry.AppendFormat("Log Entry : {0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
            logEntry.AppendLine();
            logEntry.AppendFormat("Log Message : {0}", exception.Message);
            logEntry.AppendLine();
            // The {0} placeholder formats the exception through ToString, so its type, stack trace
            // and inner exceptions are included along with the message.
            logEntry.AppendFormat("Exception message : {0}", exception);
            logEntry.AppendLine();
            logEntry.AppendFormat("-------------------------------");
            logEntry.AppendLine();
            WriteLogMessage(logEntry.ToString());
        }

        /// <summary>
        /// Appends to %AppData%\Jalrator Software\OSCSettings\Pcc.log. Every failure is swallowed,
        /// so logging never throws to the caller.
        /// </summary>
        public static void WriteLogMessage(string message)
        {
            string logFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            logFolder = Path.Combine(logFolder, DataFolderName);
            string filePath = Path.Combine(logFolder, FileName);

            try
            {
                var logInfo = new FileInfo(filePath);
                if (logInfo.Exists)
                {
                    // The size is checked before the append, so a file can pass the limit by one
                    // message and is trimmed on the next write. Example: a file of 10,485,761
                    // bytes triggers a trim.
                    if (logInfo.Length > MaxLogFileSize)
                        TrimLogFile(MaxLogFileSize / 2);
                }
                else
                {
                    var folderInfo = logInfo.Directory;
                    // The null-conditional turns a null Directory into null, which is not equal to
                    // false, so nothing is created in that case.
                    if (folderInfo?.Exists == false)
                        folderInfo.Create();
                }

                if (!Directory.Exists(logFolder))
                    Directory.CreateDirectory(logFolder);

                if (Directory.Exists(logFolder))
                {
                    // AppendText creates the file if it is missing, and the using block closes it
                    // after each message.
                    using (StreamWriter w = File.AppendText(filePath))
                    {
                        w.Write(message);
                    }
                }

                //Windows heeft periodiek last van een file-lock door antivirus etc.
                //Geen crash geven als we hier niks in kunnen schrijven
            }
            catch (Exception)
            {
            }
        }

        public static void WriteNonErrorMessage(string message)
        {
            // WriteLogMessage adds no line break, so this method appends one.
            WriteLogMessage(message + Environment.NewLine);
        }

        /// <summary>
        /// Renames the log to a .tmp file, then copies the lines from the last targetSize bytes of
        /// it into a new log file. The finally block deletes the temp file whether or not the copy
        /// succeeded. Exceptions propagate to the catch in WriteLogMessage.
        /// </summary>
        static void TrimLogFile(long targetSize)
        {
            string logFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            logFolder = Path.Combine(logFolder, DataFolderName);
            string filePath = Path.Combine(logFolder, FileName);
            string tempFilePath = filePath + ".tmp";

            try
            {
                File.Move(filePath, tempFilePath);

                using (var streamReader = new StreamReader(tempFilePath))
                {
                    // Reading starts targetSize bytes before the end, so the first line copied can
                    // be the tail of a longer line. Example: a 12,582,912-byte file with a target
                    // of 5,242,880 is read from byte 7,340,032.
                    streamReader.BaseStream.Seek(targetSize * -1, SeekOrigin.End);
                    string fileContent;
                    while ((fileContent = streamReader.ReadLine()) != null)
                    {
                        // The writer is opened in append mode for each line, and it creates the
                        // new log on the first line.
                        using (StreamWriter streamWriter = new StreamWriter(filePath, true))
                        {
                            streamWriter.WriteLine(fileContent);
                        }
                    }
                }
            }
            finally
            {
                // If a .tmp file from an earlier run exists, File.Move throws because the
                // destination exists. This block then deletes that stale file, so a later trim can
                // proceed.
                var logFile = new FileInfo(tempFilePath);
                if (logFile.Exists)
                {
                    // Verwijder eventueel de 'read-only' bit zodat we altijd het log bestand kunnen opruimen/bijwerken
                    logFile.IsReadOnly = false;
                    logFile.Delete();

                }

            }
        }
    }
}
