/*
 * Downloads one stored file from the REST service's file connector, using connector and item ids
 * taken from a given URL. The request carries the user token and asks for a binary reply. The file
 * is saved either under a new temp subfolder or in the default download directory. On failure the
 * partly written file is deleted and null is returned.
 */
using Jalrator.Profit.Office.Addin.Client;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Jalrator.Profit.Office.Client
{
    public class FileDownloader
    {
        static readonly string TempDownloadLocation = Path.Combine(Path.GetTempPath(), "PccDownloads");

        public static async Task<string> GetFileAsync(EnvironmentSetting settings, string url, string filename, bool useTemp = false)
        {
            // We can't use Uri.EscapeUriString or Uri.EscapeDataString on the path because it escapes the characters as well
            string[] parts = url.Split('/');
            string appConnectorId = parts[4];
            string appconnectorItemId = parts[5];

            var fileUri = new Uri(UrlHelper.CombineUrl(settings.GetRestServiceUrl(), "fileconnector/" + appConnectorId + "/" + appconnectorItemId));
            var fileClient = CreateConnection(settings);
            fileClient.Headers.Add("Authorization", "JalratorToken " + Convert.ToBase64String(Encoding.UTF8.GetBytes(settings.UserToken)));
            fileClient.Headers.Add("SendFileAsBinary", "1");

            // With useTemp, a fresh GUID folder under the temp location keeps two downloads of the
            // same filename from colliding.
            string filePath = useTemp
                ? FileUtil.EnsureFolder(Path.Combine(TempDownloadLocation, Guid.NewGuid().ToString("N"), filename))
                : FileUtil.NextAvailableFilename(Path.Combine(FileUtil.GetDefaultDownloadDirectory(), filename));

            try
            {
                await fileClient.DownloadFileTaskAsync(fileUri, filePath);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Any download failure is logged, and null is returned instead of a path, so
                // callers must check for null.
                WriteLog.WriteErrorLog($"Access denied downloading file from '{fileUri}' to '{filePath}'", ex);
                // try to delete broken leftover file
                IoFix.TryDeleteFile(filePath);
                return null;
            }
            catch (Exception ex)
            {
                WriteLog.WriteErrorLog($"Other error while downloading file from '{fileUri}' to '{filePath}'", ex);
                // try to delete broken leftover file
                IoFix.TryDeleteFile(filePath);
                return null;
            }

            return filePath;
        }

        private static WebClient CreateConnection(EnvironmentSetting settings)
        {
            return new WebClient { Proxy = settings.GetWebProxy() };
        }
    }
}
