using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Jalrator.Profit.Office.Client;

/// <summary>
/// Runs an Office stand-in in OfficeHost with an add-in, as a user does (a process per run, typed
/// commands), on settings in a temporary application-data folder of its own.
/// </summary>
public class OfficeHostProcess : IDisposable
{
    private readonly string _arguments;

    /// <summary>
    /// OfficeHost.exe application addIn (a dll next to the tests), with a PCCSettings.xml holding
    /// the environments.
    /// </summary>
    public OfficeHostProcess(string application, string addIn, params EnvironmentSetting[] environments)
    {
        Folder = Path.Combine(Path.GetTempPath(), application + "-host-" + Guid.NewGuid().ToString("N"));
        _arguments = application + " \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, addIn) + "\"";
        // Under Mono the application-data folder is $XDG_CONFIG_HOME.
        Variables["XDG_CONFIG_HOME"] = Folder;
        Variables["XDG_OPEN_LOG"] = OpenedLog;
        Variables["PATH"] = ShellStandIn() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
        WriteSettings(environments);
    }

    public string Folder { get; }

    public string SettingsFolder => Path.Combine(Folder, "Jalrator Software", "OSCSettings");

    /// <summary>
    /// What the shell stand-in (stubs/bin/xdg-open) was asked to open.
    /// </summary>
    public string OpenedLog => Path.Combine(Folder, "xdg-open.log");

    /// <summary>
    /// The environment variables OfficeHost runs with, besides the test's own.
    /// </summary>
    public IDictionary<string, string> Variables { get; } = new Dictionary<string, string>();

    public void WriteSettings(params EnvironmentSetting[] environments)
    {
        var settings = new PCCSettings();
        foreach (EnvironmentSetting environment in environments)
            settings.EnvironmentSettings[environment.EnvironmentId] = environment;
        Directory.CreateDirectory(SettingsFolder);
        using (FileStream stream = File.Create(Path.Combine(SettingsFolder, "PCCSettings.xml")))
            new DataContractSerializer(typeof(PCCSettings)).WriteObject(stream, settings);
    }

    /// <summary>
    /// Starts OfficeHost, types the commands and quit, and returns what it printed.
    /// </summary>
    public virtual string Run(params string[] commands)
    {
        string host = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OfficeHost.exe");
        bool mono = Type.GetType("Mono.Runtime") != null;
        var start = new ProcessStartInfo(mono ? "mono" : host, mono ? "\"" + host + "\" " + _arguments : _arguments)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = Folder,
        };
        foreach (var variable in Variables)
            start.EnvironmentVariables[variable.Key] = variable.Value;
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

    public virtual void Dispose()
    {
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }

    /// <summary>
    /// The folder of the shell stand-in (stubs/bin), found above the test's folder.
    /// </summary>
    private static string ShellStandIn()
    {
        for (var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); folder != null; folder = folder.Parent)
        {
            string candidate = Path.Combine(folder.FullName, "stubs", "bin");
            if (File.Exists(Path.Combine(candidate, "xdg-open")))
                return candidate;
        }

        return string.Empty;
    }
}
