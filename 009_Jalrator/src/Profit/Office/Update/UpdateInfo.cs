/*
 * Looks for an update newer than the running client by querying each configured environment's REST
 * data connector and parsing the first row of its JSON reply. Environments are tried in order; the
 * first newer result wins, while failing environments are logged and skipped. When none qualifies
 * the result is null, after an extra pause if the search was quick.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json.Linq;
using Jalrator.Profit.Office.Client;
using System.Linq;
namespace Jalrator.Profit.Office.Update
{
    public class UpdateInfo
    {
        public UpdateInfo(Version version,
            string fileName, Uri fileUrl, string fileHash, string comment)
        {
            Version = version;
            FileName = fileName;
            FileUrl = fileUrl;
            FileHash = fileHash;
            Comment = comment;
        }

        public string Comment { get; set; }
        public string FileHash { get; set; }
        public string FileName { get; set; }
        public Uri FileUrl { get; set; }

        public Version Version { get; set; }

        public bool IsNewerThen(Version version)
        {
            // Uses Version ordering, so 2.1.0 is newer than 2.0.9, and an equal version is not
            // newer.
            return Version > version;
        }
        
        public static UpdateInfo Parse(string json)
        {
            // Only rows[0] is read; an unparsable version or URL throws, so callers first check
            // that rows holds an entry.
            var jsonObject = JObject.Parse(json);
            
            return new UpdateInfo(
                new Version(jsonObject["rows"][0]["Version"].Value<string>()),
                jsonObject["rows"][0]["FileName"].Value<string>(),
                new Uri(jsonObject["rows"][0]["FileURL"].Value<string>()),
                jsonObject["rows"][0]["FileHash"].Value<string>(),
                jsonObject["rows"][0]["Comment"].Value<string>());
        }
    }
    public class UpdateInfoService
    {
        public static async Task<UpdateInfo> GetUpdateInfoAsync()
        {
            var clientVersion = new ClientVersion().ToVersion();
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            foreach (var environment in SettingsManager.Instance.PccSettings.EnvironmentSettings.ToList())
            {
                // && binds tighter than ||: an environment is skipped when it has neither a REST
                // nor a web service URL, or when GetRestServiceUrl returns an empty string.
                if (string.IsNullOrEmpty(environment.Value.RestServiceUrl) && string.IsNullOrEmpty(environment.Value.WebServiceUrl) || environment.Value.GetRestServiceUrl() == "")
                    continue;

                var url = new Uri(UrlHelper.CombineUrl(environment.Value.GetRestServiceUrl(),
                        $"dataconnectors/GetAppUpdateInfo?fieldids=AppId&values=1"));

                UpdateInfo updateInfo = null;
                try
                {
                    // Any failure for one environment is logged and treated as no result, so the
                    // loop moves on.
                    updateInfo = await GetUpdateInfoAsyncRest(UpdateConnection.CreateConnection(environment.Value), url, environment.Value.UserToken);
                }
                catch (Exception ex)
                {
                    WriteLog.WriteErrorLog(ex);
                }
                // An environment offering an older or equal version does not stop the search.
                if (updateInfo != null && updateInfo.IsNewerThen(clientVersion))
                    return updateInfo;
                updateInfo = null;
            }
            sw.Stop();
            // Seconds is the seconds component of the elapsed time; below 2 the method waits
            // another 1.5 s before returning null.
            if (sw.Elapsed.Seconds < 2)
            {
            //must show a little progress to the user that something is actually happening
                await Task.Delay(1500);
            }
            
            return null;
        }
        public static async Task<bool> IsUpdateAvailableAsync()
        {
            return await GetUpdateInfoAsync() != null;
        }
        private static async Task<UpdateInfo> GetUpdateInfoAsyncRest(WebClient webClient, Uri updateServiceUri, string userToken)
        {
            if (updateServiceUri == null)
                throw new ArgumentNullException(nameof(updateServiceUri));
            if (userToken == null)
                throw new ArgumentNullException(nameof(userToken));

            // The token is sent base64-encoded from its UTF-8 bytes after the JalratorToken
            // scheme, e.g. token "ab" becomes "JalratorToken YWI=".
            webClient.Headers.Add("Authorization", $"JalratorToken {Convert.ToBase64String(Encoding.UTF8.GetBytes(userToken))}");
            var updateInfoRawData = await webClient.DownloadStringTaskAsync(updateServiceUri);

            var jsonObject = JObject.Parse(updateInfoRawData);

            // A reply whose rows is missing, not an array or empty means no update and returns
            // null before Parse could throw.
            if (!(jsonObject["rows"] is JArray rows) || rows.Count == 0)
                return null;
            
            return UpdateInfo.Parse(updateInfoRawData);
        }
    }
}
