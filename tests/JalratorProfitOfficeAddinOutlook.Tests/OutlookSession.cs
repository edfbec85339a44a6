using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Jalrator.Profit.Office.Client;

namespace JalratorProfitOfficeAddinOutlook.Tests
{
    /// <summary>
    /// Runs Outlook in OfficeHost with the add-in, as a user does, on a PCCSettings.xml with the
    /// given environments in a temporary application-data folder of its own.
    /// </summary>
    internal sealed class OutlookSession
    {
        private static readonly object DisplayLock = new object();
        private static string _display;

        public OutlookSession(params EnvironmentSetting[] environments)
        {
            Folder = Path.Combine(Path.GetTempPath(), "o003-" + Guid.NewGuid().ToString("N"));
            var settings = new PCCSettings();
            foreach (EnvironmentSetting environment in environments)
            {
                settings.EnvironmentSettings.Add(environment.EnvironmentId, environment);
            }

            // Under Mono the application-data folder is $XDG_CONFIG_HOME.
            Directory.CreateDirectory(SettingsFolder);
            using (FileStream file = File.Create(Path.Combine(SettingsFolder, "PCCSettings.xml")))
            {
                new DataContractSerializer(typeof(PCCSettings)).WriteObject(file, settings);
            }
        }

        public string Folder { get; }

        public string SettingsFolder
        {
            get { return Path.Combine(Folder, "Jalrator Software", "OSCSettings"); }
        }

        /// <summary>
        /// What the shell stand-in (stubs/bin/xdg-open) was asked to open.
        /// </summary>
        public string OpenedLog
        {
            get { return Path.Combine(Folder, "xdg-open.log"); }
        }

        /// <summary>
        /// Starts OfficeHost.exe outlook JalratorProfitOfficeAddinOutlook.dll, types the commands and
        /// quit, and returns what it printed.
        /// </summary>
        public string Run(params string[] commands)
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string host = Path.Combine(baseDirectory, "OfficeHost.exe");
            string arguments = "outlook \"" + Path.Combine(baseDirectory, "JalratorProfitOfficeAddinOutlook.dll") + "\"";
            bool mono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(mono ? "mono" : host, mono ? "\"" + host + "\" " + arguments : arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Folder,
            };
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Folder;
            start.EnvironmentVariables["XDG_OPEN_LOG"] = OpenedLog;
            start.EnvironmentVariables["PATH"] = ShellStandIn() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            if (mono)
            {
                // The progress window is a Windows Forms window.
                start.EnvironmentVariables["DISPLAY"] = Display();
            }

            using (Process process = Process.Start(start))
            {
                process.StandardInput.WriteLine(string.Join("\n", commands) + "\nquit");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(180000))
                {
                    // Mono writes the threads' stacks on SIGQUIT.
                    Process.Start("kill", "-QUIT " + process.Id).WaitForExit();
                    System.Threading.Thread.Sleep(2000);
                    process.Kill();
                    throw new TimeoutException("OfficeHost did not end:\n" + output.Result);
                }

                return output.Result.Replace("\r", string.Empty);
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
        /// The folder of the shell stand-in (stubs/bin), found above the test's folder.
        /// </summary>
        private static string ShellStandIn()
        {
            for (var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); folder != null; folder = folder.Parent)
            {
                if (File.Exists(Path.Combine(folder.FullName, "stubs", "bin", "xdg-open")))
                {
                    return Path.Combine(folder.FullName, "stubs", "bin");
                }
            }

            return string.Empty;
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
