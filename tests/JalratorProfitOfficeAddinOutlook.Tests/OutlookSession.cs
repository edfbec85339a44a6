using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Jalrator.Profit.Office.Client;

namespace JalratorProfitOfficeAddinOutlook.Tests
{
    /// <summary>
    /// Runs Outlook in OfficeHost with the add-in, as a user does, on a PCCSettings.xml with the
    /// given environments in a temporary application-data folder of its own.
    /// </summary>
    internal sealed class OutlookSession : OfficeHostProcess
    {
        private static readonly object DisplayLock = new object();
        private static string _display;

        public OutlookSession(params EnvironmentSetting[] environments)
            : base("outlook", "JalratorProfitOfficeAddinOutlook.dll", environments)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                // The progress window is a Windows Forms window.
                Variables["DISPLAY"] = Display();
            }
        }

        /// <summary>
        /// What a command printed, from its echo up to the next command.
        /// </summary>
        public static string After(string output, string command)
        {
            int start = output.IndexOf("> " + command + "\n", StringComparison.Ordinal);
            int end = output.IndexOf("\n> ", start + 1, StringComparison.Ordinal);
            return output.Substring(start, (end < 0 ? output.Length : end) - start);
        }

        /// <summary>
        /// What the output last showed of a ribbon control: label, image, state.
        /// </summary>
        public static string Shown(string output, string control)
        {
            return output.Split('\n')
                .Where(l => l.StartsWith("[ribbon] "))
                .Select(l => l.Substring(9).TrimStart())
                .Where(l => l.StartsWith(control + " "))
                .Select(l => l.Substring(control.Length + 1))
                .Select(l => l.StartsWith("now ") ? l.Substring(4) : l)
                .LastOrDefault();
        }

        public static EnvironmentSetting Env(string id, string site = "http://127.0.0.1:9/insite/")
        {
            return new EnvironmentSetting { EnvironmentId = id, InsiteSite = site };
        }

        /// <summary>
        /// The environment of the Profit server stand-in, as user jan.
        /// </summary>
        public static EnvironmentSetting Env(ProfitServerRun server)
        {
            return new EnvironmentSetting
            {
                EnvironmentId = ProfitServerRun.EnvironmentId,
                UserName = "jan",
                UserToken = ProfitServerRun.UserToken,
                WebServiceUrl = server.Server.Store.BaseUrl,
                InsiteSite = server.Server.Store.InsiteUrl,
                RestServiceUrl = server.Server.Store.RestUrl,
                ProxyType = Jalrator.Profit.Office.ProxyType.DoNotUseProxy,
            };
        }

        /// <summary>
        /// $DISPLAY, or else a display of an Xvfb started here, which ends with the test process.
        /// </summary>
        private static string Display()
        {
            lock (DisplayLock)
            {
                if (_display == null)
                {
                    _display = Environment.GetEnvironmentVariable("DISPLAY");
                }

                if (string.IsNullOrEmpty(_display))
                {
                    int number = 90;
                    while (File.Exists("/tmp/.X" + number + "-lock"))
                    {
                        number++;
                    }

                    string script = "Xvfb :" + number + " -nolisten tcp & x=$!; while kill -0 " + Process.GetCurrentProcess().Id + " 2>/dev/null; do sleep 1; done; kill $x";
                    Process.Start(new ProcessStartInfo("sh", "-c \"" + script + "\"") { UseShellExecute = false });
                    for (int i = 0; i < 50 && !File.Exists("/tmp/.X11-unix/X" + number); i++)
                    {
                        System.Threading.Thread.Sleep(100);
                    }

                    _display = ":" + number;
                }

                return _display;
            }
        }
    }
}
