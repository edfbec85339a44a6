using System.IO;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Xunit;

/// <summary>
/// 005 as a user runs it: OfficeHost.exe excel JalratorProfitOfficeAnalysis.dll starts ThisAddIn,
/// and typed commands open analysis A1001 of the server stand-in. WPF does not run here, so the
/// interactive progress dialog and message boxes fail into the add-in's event log; the unattended
/// run needs none.
/// </summary>
public class OfficeHostTests
{
    [Fact]
    public void Unattended_run_refreshes_saves_closes_and_writes_its_result()
    {
        using (var session = new OfficeHostSession())
        {
            string workbook = session.AnalysisWorkbook("Omzet.xlsb", AnalysisStartupMode.Maintenance, true);

            string output = session.Run("open " + workbook);

            var result = new ProcessResult();
            result.Import(File.ReadAllText(ProcessResult.GetResultFilePath(workbook)));
            Assert.True(result.Success, result.ErrorDetail + session.EventLog);
            Assert.Contains("[Excel] saved " + workbook + "\n[Excel] closed " + workbook, output);

            string reopened = session.Run("open " + workbook, "cells Omzet");
            Assert.Contains("[Excel]   Klant\tJaar\tOmzet\n[Excel]   Bakker Bouw BV\t2025\t12500.5\n", reopened);
            Assert.Contains("[Excel]   Visser Transport\t2026\t8800.75\n", reopened);
        }
    }

    [Fact]
    public void Analysis_opened_for_editing_takes_the_ribbon_and_releases_its_lock_when_closed()
    {
        using (var session = new OfficeHostSession())
        {
            string workbook = session.AnalysisWorkbook("Omzet.xlsb", AnalysisStartupMode.Edit, false);

            string output = session.Run("open " + workbook, "new", "activate Omzet.xlsb", "close Omzet.xlsb");

            const string Enabled = "[ribbon] updateAllSheetsButton now updateAllSheetsButton 'All data sheets'\n";
            const string Disabled = "[ribbon] updateAllSheetsButton now updateAllSheetsButton 'All data sheets' disabled\n";
            Assert.Contains(Enabled, OfficeHostSession.Step(output, "open " + workbook));
            Assert.Contains(Disabled, OfficeHostSession.Step(output, "new"));
            Assert.Contains(Enabled, OfficeHostSession.Step(output, "activate Omzet.xlsb"));
            Assert.Contains(Disabled, OfficeHostSession.Step(output, "close Omzet.xlsb"));
            Assert.False(session.Server.Store.HasLock("analysis:A1001", "jan"), session.EventLog);
        }
    }
}
