/*
 * Checks ProcessResult saving and loading through its XML result file next to a document. It also
 * checks building a result from an exception, and refusing a missing file or another version.
 */
using System;
using System.IO;
using Jalrator.Profit.Office;
using Xunit;

public class ProcessResultTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public ProcessResultTests()
    {
        Directory.CreateDirectory(_folder);
    }

    public void Dispose()
    {
        Directory.Delete(_folder, true);
    }

    [Fact]
    public void ResultFileNextToDocumentRoundTrips()
    {
        // The result path replaces the document's extension with .log in the same folder:
        // report.xlsx gives report.log.
        var path = ProcessResult.GetResultFilePath(Path.Combine(_folder, "report.xlsx"));
        // Markup, a line break and an ampersand check that the text survives the XML round trip.
        var result = new ProcessResult { Success = false, ErrorMessage = "Fout <b>1</b>\nregel 2", ErrorDetail = "stack & more" };

        result.Save(path);
        var loaded = new ProcessResult();
        loaded.Load(path);

        Assert.Equal(Path.Combine(_folder, "report.log"), path);
        // The message is written inside a CDATA section, so the markup stays as written in the
        // file.
        Assert.Contains("<![CDATA[Fout <b>1</b>", File.ReadAllText(path));
        Assert.False(loaded.Success);
        Assert.Equal("Fout <b>1</b>\nregel 2", loaded.ErrorMessage);
        Assert.Equal("stack & more", loaded.ErrorDetail);
    }

    [Fact]
    public void FromExceptionCarriesUserAndLogText()
    {
        var ex = new MessageException("Geen verbinding", new InvalidOperationException("timeout"));

        var result = ProcessResult.FromException(ex);

        Assert.False(result.Success);
        // ErrorMessage is the user text; ErrorDetail is the log text, which holds the inner
        // exception's type and message.
        Assert.Equal(ExceptionHandler.GetUserText(ex), result.ErrorMessage);
        Assert.Contains("System.InvalidOperationException: timeout", result.ErrorDetail);
    }

    [Fact]
    public void LoadRejectsMissingFileAndOtherVersion()
    {
        var path = Path.Combine(_folder, "result.log");
        var result = new ProcessResult();

        // TryLoad returns false for a missing file while Load throws.
        Assert.False(result.TryLoad(path));
        Assert.Throws<Exception>(() => result.Load(path));

        // The same root element with version 2: the version check fails and is reported as the
        // inner exception.
        File.WriteAllText(path, "<ProcessResult version=\"2\"><Success>true</Success></ProcessResult>");
        var ex = Assert.Throws<Exception>(() => result.TryLoad(path));
        Assert.Equal("Unsupported version: 2", ex.InnerException.Message);
    }
}
