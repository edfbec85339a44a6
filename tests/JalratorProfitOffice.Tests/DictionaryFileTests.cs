/*
 * Round-trips DictionaryFile contents through its scrambled file format and through ExportData and
 * ImportData. It also checks the failures for a missing file, a bad header, another version, an
 * unsupported value type and removing a missing key. Read failures come out as an outer exception
 * naming the file, with the cause as its inner exception. Each test works in its own temp folder.
 */
using System;
using System.IO;
using System.Text;
using Jalrator.Profit.Office;
using Xunit;

public class DictionaryFileTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public DictionaryFileTests()
    {
        Directory.CreateDirectory(_folder);
    }

    public void Dispose()
    {
        Directory.Delete(_folder, true);
    }

    [Fact]
    public void SaveWritesScrambledFileThatLoadReadsBack()
    {
        var path = Path.Combine(_folder, "settings.dat");
        var file = new DictionaryFile();
        file["token"] = "geheim-token";
        // The indexer, Add and SetValue all store entries, and the values cover string, int,
        // DateTime, Guid and a two-dimensional table.
        file.Add("count", 42);
        file.SetValue("when", new DateTime(2024, 5, 1, 13, 30, 0));
        file.SetValue("id", new Guid("6f9619ff-8b86-d011-b42d-00cf4fc964ff"));
        file.SetValue("table", new object[,] { { "a", 1.5 }, { DBNull.Value, true } });

        file.Save(path);

        var bytes = File.ReadAllBytes(path);
        // The file starts with the 10-byte marker in plain text, while stored values cannot be
        // read as text.
        Assert.StartsWith("JalratorDF", Encoding.UTF8.GetString(bytes, 0, 10));
        Assert.DoesNotContain("geheim-token", Encoding.UTF8.GetString(bytes));

        var loaded = new DictionaryFile();
        loaded.Load(path);
        Assert.Equal("geheim-token", loaded.GetValue("token"));
        Assert.Equal(42, loaded["count"]);
        Assert.Equal(new DateTime(2024, 5, 1, 13, 30, 0), loaded["when"]);
        Assert.Equal(new Guid("6f9619ff-8b86-d011-b42d-00cf4fc964ff"), loaded["id"]);
        var table = (object[,])loaded["table"];
        // The DBNull.Value saved at [1,0] loads back as null.
        Assert.Equal(new object[,] { { "a", 1.5 }, { null, true } }, table);
    }

    [Fact]
    public void ExportedDataImportsIntoAnotherFile()
    {
        var file = new DictionaryFile();
        file["user"] = "jan";
        file["amount"] = 12.50m;

        var target = new DictionaryFile();
        target["stale"] = 1;
        // Import replaces the whole content, so the key set before the import is gone.
        target.ImportData(file.ExportData());

        Assert.Equal("jan", target["user"]);
        Assert.Equal(12.50m, target["amount"]);
        Assert.False(target.ContainsKey("stale"));
    }

    [Fact]
    public void LoadRejectsMissingFileAndBadHeader()
    {
        var missing = Path.Combine(_folder, "missing.dat");
        var file = new DictionaryFile();

        // TryLoad returns false only for a missing file; an existing file that cannot be read
        // still throws.
        Assert.False(file.TryLoad(missing));
        Assert.StartsWith("File not found: ", Assert.Throws<Exception>(() => file.Load(missing)).Message);

        var bad = Path.Combine(_folder, "bad.dat");
        File.WriteAllText(bad, "NotADictionaryFileAtAll");
        var ex = Assert.Throws<Exception>(() => file.TryLoad(bad));
        Assert.Equal("Failed to read data from file: " + bad, ex.Message);
        Assert.Equal("Invalid header.", ex.InnerException.Message);
    }

    [Fact]
    public void LoadRejectsOtherVersion()
    {
        var path = Path.Combine(_folder, "v2.dat");
        // Writes the marker followed by version 2 and further header ints, so the load reaches the
        // version check.
        using (var writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(Encoding.UTF8.GetBytes("JalratorDF"));
            writer.Write(2);
            writer.Write(4);
            writer.Write(0);
        }

        var ex = Assert.Throws<Exception>(() => new DictionaryFile().Load(path));
        // The version message is the inner exception, wrapped like the other read errors.
        Assert.Equal("Unsupported version '2'.", ex.InnerException.Message);
    }

    [Fact]
    public void SaveOfUnsupportedValueFailsWithoutCreatingFile()
    {
        var path = Path.Combine(_folder, "list.dat");
        var file = new DictionaryFile();
        // A one-dimensional object array is not a supported value, unlike the two-dimensional
        // table above.
        file["list"] = new object[] { 1 };

        var ex = Assert.Throws<Exception>(() => file.Save(path));

        Assert.Equal("Unsupported value type: Object[]", ex.Message);
        // The failed save leaves no file behind.
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void RemoveOfMissingKeyThrows()
    {
        var file = new DictionaryFile();
        file["a"] = 1;
        file.Remove("a");

        // Removing a missing key throws instead of doing nothing.
        Assert.Equal("Key not found: a", Assert.Throws<Exception>(() => file.Remove("a")).Message);
    }
}
