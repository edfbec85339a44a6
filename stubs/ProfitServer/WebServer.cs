// Stand-in for the Profit REST services (fileconnector, dataconnectors/GetAppUpdateInfo, the
// installer download) and for the InSite pages the add-ins open in the browser (savefile,
// saveemail, dossier pages): plain HTML that shows what the file id refers to.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Jalrator.ProfitServer
{
    public class WebServer : IDisposable
    {
        private readonly DataStore _store;
        private readonly HttpListener _listener = new HttpListener();

        public WebServer(DataStore store)
        {
            _store = store;
            _listener.Prefixes.Add(store.RestUrl);
            _listener.Prefixes.Add(store.InsiteUrl);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "ProfitServer web" }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            try
            {
                Console.WriteLine("{0} {1}", context.Request.HttpMethod, context.Request.Url.PathAndQuery);
                if (path.StartsWith("/ProfitRestServices/", StringComparison.OrdinalIgnoreCase))
                {
                    HandleRest(context, path.Substring("/ProfitRestServices/".Length));
                }
                else
                {
                    HandleInsite(context, path.Substring("/insite/".Length));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("  error: " + ex.Message);
                Send(context, 500, "text/plain", ex.Message);
            }
        }

        #region REST

        private void HandleRest(HttpListenerContext context, string path)
        {
            var parts = path.Split('/').Select(Uri.UnescapeDataString).ToArray();

            // The installer named by the update info is fetched without a token.
            if (parts.Length == 2 && parts[0] == "update")
            {
                SendFile(context, _store.UpdateFile(parts[1]));
                return;
            }

            if (GetUser(context.Request) == null)
            {
                Send(context, 401, "text/plain", "Invalid or missing JalratorToken.");
                return;
            }

            if (parts.Length == 3 && parts[0] == "fileconnector")
            {
                SendFile(context, _store.GetFile(parts[1], parts[2]));
            }
            else if (parts.Length == 2 && parts[0] == "dataconnectors" && parts[1] == "GetAppUpdateInfo")
            {
                var query = context.Request.QueryString;
                var rows = query["fieldids"] == "AppId" && query["values"] == "1" ? _store.UpdateRows() : new JArray();
                Send(context, 200, "application/json", new JObject { ["rows"] = rows }.ToString());
            }
            else
            {
                Send(context, 404, "text/plain", "Unknown REST resource " + path);
            }
        }

        /// <summary>The user of the "Authorization: JalratorToken base64(token)" header, or null.</summary>
        private string GetUser(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            const string scheme = "JalratorToken ";
            if (header == null || !header.StartsWith(scheme, StringComparison.Ordinal))
            {
                return null;
            }

            try
            {
                return _store.UserOfToken(Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(scheme.Length).Trim())));
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static void SendFile(HttpListenerContext context, string file)
        {
            if (file == null)
            {
                Send(context, 404, "text/plain", "File not found.");
                return;
            }

            var response = context.Response;
            response.ContentType = "application/octet-stream";
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(file) + "\"");
            Send(context, 200, File.ReadAllBytes(file));
        }

        #endregion

        #region InSite

        private void HandleInsite(HttpListenerContext context, string path)
        {
            var fileId = context.Request.QueryString["fileiddata"];
            string title;
            if (path == "savefile")
            {
                title = "Bestand opslaan in Profit";
            }
            else if (path == "saveemail")
            {
                title = "E-mail opslaan in Profit";
            }
            else
            {
                var subjectType = _store.SubjectTypes.SelectMany(t => new[] { t }.Concat(t["Profiles"] ?? new JArray()))
                    .FirstOrDefault(t => (string)t["Path"] == path);
                if (subjectType == null || context.Request.QueryString["poc"] != "1")
                {
                    Send(context, 404, "text/html", Page("Pagina niet gevonden", "<p>Geen InSite-pagina " + Html(path) + ".</p>"));
                    return;
                }

                title = "Dossieritem " + (string)subjectType["Name"] + " (" + (string)subjectType["Id"] + ")";
            }

            Send(context, 200, "text/html", Page(title, DescribeUpload(fileId)));
        }

        /// <summary>File name and size of the upload; the fields when it is XML (pccxml).</summary>
        private string DescribeUpload(string fileId)
        {
            var file = fileId == null ? null : _store.GetUpload(fileId);
            if (file == null)
            {
                return "<p>Onbekend bestand: " + Html(fileId) + "</p>";
            }

            var body = new StringBuilder();
            body.AppendFormat("<p>Bestand: <span id=\"filename\">{0}</span>, grootte: <span id=\"filesize\">{1}</span> bytes, id: {2}</p>\n",
                Html(Path.GetFileName(file)), new FileInfo(file).Length, Html(fileId));
            XDocument xml = null;
            try
            {
                xml = XDocument.Load(file);
            }
            catch (Exception)
            {
                // not XML: only name and size are shown
            }

            if (xml?.Root != null)
            {
                body.AppendLine("<table>");
                foreach (var element in xml.Root.Descendants().Where(e => !e.HasElements))
                {
                    var table = element.Parent?.Attribute("id")?.Value ?? element.Parent?.Name.LocalName;
                    var id = element.Attribute("id")?.Value ?? element.Name.LocalName;
                    body.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>\n", Html(table), Html(id), Html(element.Value));
                }

                body.AppendLine("</table>");
            }

            return body.ToString();
        }

        private static string Page(string title, string body)
        {
            return "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + Html(title) + "</title></head>\n<body>\n<h1>" + Html(title) + "</h1>\n" + body + "</body></html>\n";
        }

        private static string Html(string text) => WebUtility.HtmlEncode(text ?? "");

        #endregion

        private static void Send(HttpListenerContext context, int status, string contentType, string text)
        {
            context.Response.ContentType = contentType + "; charset=utf-8";
            Send(context, status, Encoding.UTF8.GetBytes(text));
        }

        private static void Send(HttpListenerContext context, int status, byte[] data)
        {
            var response = context.Response;
            try
            {
                response.StatusCode = status;
                response.ContentLength64 = data.Length;
                response.OutputStream.Write(data, 0, data.Length);
            }
            finally
            {
                response.Close();
            }
        }
    }
}
