using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Jalrator.Profit.Office.Client;
using OfficeHost;
using Xunit;

// The sessions share the process environment (XDG_CONFIG_HOME), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalratorProfitOfficeAddinOutlook.Tests
{
    /// <summary>
    /// The add-in started in the stand-in Outlook (in an application domain of its own), with
    /// PCCSettings.xml holding the given environments.
    /// </summary>
    internal sealed class OutlookSession
    {
        private static Process _xvfb;

        public OutlookSession(params EnvironmentSetting[] environments)
        {
            EnsureDisplay();
            ConfigFolder = Path.Combine(Path.GetTempPath(), "outlook-addin-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigFolder);
            var settings = new PCCSettings();
            foreach (EnvironmentSetting environment in environments)
            {
                settings.EnvironmentSettings.Add(environment.EnvironmentId, environment);
            }

            Directory.CreateDirectory(SettingsFolder);
            using (FileStream file = File.Create(Path.Combine(SettingsFolder, "PCCSettings.xml")))
            {
                new DataContractSerializer(typeof(PCCSettings)).WriteObject(file, settings);
            }

            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Host = HostForm.CreateInNewDomain("outlook", folder);
            Host.CaptureOutput();
            Host.StartAddIn(Path.Combine(folder, "JalratorProfitOfficeAddinOutlook.dll"));
        }

        public HostForm Host { get; }

        public string ConfigFolder { get; }

        public string SettingsFolder
        {
            get { return Path.Combine(ConfigFolder, "Jalrator Software", "OSCSettings"); }
        }

        /// <summary>
        /// Runs the commands and gives what they printed.
        /// </summary>
        public string Run(params string[] commands)
        {
            int start = Host.Output.Length;
            foreach (string command in commands)
            {
                Host.Execute(command);
            }

            return Host.Output.Substring(start);
        }

        /// <summary>
        /// What the output last showed of a ribbon control (or "group ID"): label, image, state.
        /// </summary>
        public static string Shown(string output, string control)
        {
            string shown = null;
            foreach (string line in output.Split('\n'))
            {
                string text = line.TrimEnd('\r');
                if (text.StartsWith("[ribbon] "))
                {
                    text = text.Substring(9).TrimStart();
                    if (text.StartsWith(control + " "))
                    {
                        shown = text.Substring(control.Length + 1);
                        shown = shown.StartsWith("now ") ? shown.Substring(4) : shown;
                    }
                }
            }

            return shown;
        }

        public static EnvironmentSetting Env(string id, string site = "http://127.0.0.1:1/insite")
        {
            return new EnvironmentSetting { EnvironmentId = id, InsiteSite = site };
        }

        /// <summary>
        /// The progress window is a Windows Forms window: without a display one is started (Xvfb).
        /// </summary>
        private static void EnsureDisplay()
        {
            if (!string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("DISPLAY")) || _xvfb != null)
            {
                return;
            }

            int display = 90;
            while (File.Exists("/tmp/.X" + display + "-lock"))
            {
                display++;
            }

            // Xvfb ends with the test process.
            string script = "Xvfb :" + display + " -nolisten tcp & x=$!; while kill -0 " + Process.GetCurrentProcess().Id + " 2>/dev/null; do sleep 1; done; kill $x";
            _xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"" + script + "\"") { UseShellExecute = false });
            System.Environment.SetEnvironmentVariable("DISPLAY", ":" + display);
            for (int i = 0; i < 50 && !File.Exists("/tmp/.X11-unix/X" + display); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
    }
}
