using System;
using System.IO;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;

/// <summary>
/// The add-in side the save commands ask for: one open item whose Save writes its content to a
/// temporary file of its own (the commands delete that file's folder after the upload).
/// </summary>
public class FakeManagedApplication : IManagedApplication, IManagedItem
{
    private readonly EnvironmentSetting _environment;
    private readonly byte[] _content;

    public FakeManagedApplication(EnvironmentSetting environment, string fileName, byte[] content, DocumentSettings settings = null)
    {
        _environment = environment;
        FullName = fileName;
        _content = content;
        DocumentSettings = settings;
        new AppCommands(this);
    }

    public event EventHandler ManagedItemOpened;

    public IManagedItem ActiveManagedItem => this;

    public EnvironmentSetting GetEnvironmentSettings(string environmentId) => _environment;

    public DocumentSettings DocumentSettings { get; set; }

    public string FullName { get; }

    public bool Saved => true;

    public string Save()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fake-save-" + Guid.NewGuid().ToString("N"))).FullName;
        var file = Path.Combine(folder, FullName);
        File.WriteAllBytes(file, _content);
        return file;
    }

    public void OnClose(ref bool cancel)
    {
    }
}
