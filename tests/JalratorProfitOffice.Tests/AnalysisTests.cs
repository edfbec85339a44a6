/*
 * Checks analysis preparation and the conversion inventory on stored analysis files built in a
 * per-test temp folder. CreateStoredAnalysis makes a minimal package and optionally writes
 * conversion settings into a document property. It then scrambles the file header, giving the
 * stored form that PrepareDistributedAnalysis and GetConversionInfo read. The tests cover a .paxb
 * turned into a temporary .xlsb that carries startup info, a refused legacy .pax, and per-analysis
 * conversion results across environments.
 */
using System;
using System.IO;
using System.Linq;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Xunit;

public class AnalysisTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own GUID-named folder,
    /// created by the constructor and deleted by Dispose.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public AnalysisTests()
    {
        Directory.CreateDirectory(_folder);
    }

    public void Dispose()
    {
        Directory.Delete(_folder, true);
    }

    private static void CreateStoredAnalysis(string path, string conversionSettings)
    {
        OfficeDocumentPropertiesTests.CreatePackage(path);

        // A null settings text leaves the property out, which GetConversionInfo reports as
        // conversion 0.
        if (conversionSettings != null)
        {
            using (var properties = OfficeDocumentPropertiesPackage.Open(path, true))
                properties["c283388fab18407d9df6104194d32145"] = conversionSettings;
        }

        // Runs after the property write, which opens the file as a package.
        AnalysisFileHelper.ScrambleFileHeader(path);
    }

    [Fact]
    public void PaxbBecomesTempXlsbCarryingStartupInfo()
    {
        var source = Path.Combine(_folder, "stored.paxb");
        CreateStoredAnalysis(source, null);

        // The slash in the title becomes a space in the file name: "Omzet 2024/Q1" gives "Omzet
        // 2024 Q1.xlsb".
        var target = new Analysis().PrepareDistributedAnalysis(source, "Omzet 2024/Q1", (int)AnalysisStartupMode.Publish, "ENV", "SYS", "A42", "doc-token");

        try
        {
            Assert.Equal("Omzet 2024 Q1.xlsb", Path.GetFileName(target));
            Assert.StartsWith(Path.GetTempPath(), target);
            using (var properties = OfficeDocumentPropertiesPackage.Open(target, false))
            {
                var info = new DistributedAnalysisInfo(properties[OfficeConstants.PropertyNameAnalysisInfo]);
                Assert.Equal(AnalysisStartupMode.Publish, info.StartupMode);
                Assert.Equal("A42", info.AnalysisId);
                Assert.Equal("doc-token", info.DocumentToken);
                // Publish mode is asserted to give an unattended start.
                Assert.True(info.IsUnattended);
            }
        }
        finally
        {
            // Deletes the folder that holds the result file, which lies under the temp path.
            Directory.Delete(Path.GetDirectoryName(target), true);
        }
    }

    [Fact]
    public void PaxIsRefusedWithConversionText()
    {
        // The .pax file does not exist, yet the error is the conversion text, so the extension
        // alone decides the refusal.
        var ex = Assert.Throws<MessageException>(() => new Analysis().PrepareDistributedAnalysis(
            Path.Combine(_folder, "old.pax"), "Oud", 0, "ENV", "SYS", "A1", null));

        Assert.Equal("Documents that are stored in the legacy format are converted and saved in the current file format.", ex.Message);
    }

    [Fact]
    public void ConversionInfoListsEveryAnalysisOfEveryEnvironment()
    {
        var source = Path.Combine(_folder, "ENV1", "AnalysisSource");
        Directory.CreateDirectory(source);
        // ENV2 stays empty, so the scan must cope with an environment folder that has no
        // AnalysisSource.
        Directory.CreateDirectory(Path.Combine(_folder, "ENV2"));
        var id1 = new string('a', 32);
        var id2 = new string('b', 32);
        var id3 = new string('c', 32);
        var id4 = new string('d', 32);
        // Names are "Jalrator" plus a 32-character id. Results read "id;value": the stored
        // Conversion setting (2), 0 without settings, "error" for a file that is no package, and
        // "xls" for a legacy .pax. "Other.paxb" lacks the prefix and is left out.
        CreateStoredAnalysis(Path.Combine(source, "Jalrator" + id1 + ".paxb"), "<Settings version=\"1\"><Conversion>2</Conversion></Settings>");
        CreateStoredAnalysis(Path.Combine(source, "Jalrator" + id2 + ".paxb"), null);
        File.WriteAllText(Path.Combine(source, "Jalrator" + id3 + ".paxb"), "no package");
        File.WriteAllText(Path.Combine(source, "Other.paxb"), "skipped");
        File.WriteAllText(Path.Combine(source, "Jalrator" + id4 + ".pax"), "legacy");

        var result = new Analysis().GetConversionInfo(_folder);

        // Sorted first, since the order of the returned entries is not asserted.
        Assert.Equal(new[] { id1 + ";2", id2 + ";0", id3 + ";error", id4 + ";xls" }, result.OrderBy(i => i).ToArray());
    }
}
