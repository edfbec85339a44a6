using System;
using System.IO;
using Xunit;

/// <summary>
/// Points the user's application-data folder at a temporary folder before anything reads the
/// settings, so SettingsManager.Instance is built from there.
/// </summary>
public class ClientSettingsFixture : IDisposable
{
    public ClientSettingsFixture()
    {
        Folder = Path.Combine(Path.GetTempPath(), "c011-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
        SettingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrator Software", "OSCSettings");
    }

    public string Folder { get; }

    public string SettingsFolder { get; }

    public void Dispose()
    {
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}

[CollectionDefinition("ClientSettings")]
public class ClientSettingsCollection : ICollectionFixture<ClientSettingsFixture>
{
}
