/*
 * Runs the add-in end to end in an OfficeHost process through OfficeHostSession. Each test creates
 * an analysis workbook in the session's folder and types commands into the host. It then reads
 * back the host's printed output, the result file written beside the workbook, or the server's
 * lock store. A failing assert appends the session's event log, where the add-in's errors end up.
 * Every session is disposed by using at the end of its test.
 */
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
            // Maintenance mode with the unattended flag gives a startup file under which the
            // add-in is expected to refresh, save and close without any dialog.
            string workbook = session.AnalysisWorkbook("Omzet.xlsb", AnalysisStartupMode.Maintenance, true);

            string output = session.Run("open " + workbook);

            var result = new ProcessResult();
            // The outcome is read from the result file beside the workbook. On failure, the
            // message joins its error detail with the event log.
            result.Import(File.ReadAllText(ProcessResult.GetResultFilePath(workbook)));
            Assert.True(result.Success, result.ErrorDetail + session.EventLog);
            // Saved must be printed directly before closed, so the order of the two steps is
            // checked as well.
            Assert.Contains("[Excel] saved " + workbook + "\n[Excel] closed " + workbook, output);

            // Reopening and listing the sheet's cells checks that the saved file holds the
            // refreshed header and rows, separated by tabs.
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

            // Opening, creating a new workbook, reactivating and closing each change the ribbon
            // state. Step cuts the output into the part printed for each single command.
            string output = session.Run("open " + workbook, "new", "activate Omzet.xlsb", "close Omzet.xlsb");

            Assert.Contains("[host] started add-in JalratorProfitOfficeAnalysis (Jalrator.Profit.Office.Analysis.ThisAddIn)", output);
            Assert.Contains("[ribbon]       debugClearGcButton 'Clear GC'\n", output);
            Assert.Contains("[host] add-in JalratorProfitOfficeAnalysis shut down", output);
            const string Enabled = "[ribbon] updateAllSheetsButton now updateAllSheetsButton 'All data sheets'\n";
            const string Disabled = "[ribbon] updateAllSheetsButton now updateAllSheetsButton 'All data sheets' disabled\n";
            // The all-sheets button is enabled while the analysis is the active workbook, and
            // disabled after new and after close.
            Assert.Contains(Enabled, OfficeHostSession.Step(output, "open " + workbook));
            Assert.Contains(Disabled, OfficeHostSession.Step(output, "new"));
            Assert.Contains(Enabled, OfficeHostSession.Step(output, "activate Omzet.xlsb"));
            Assert.Contains(Disabled, OfficeHostSession.Step(output, "close Omzet.xlsb"));
            // Closing the analysis must release the edit lock it held on the server.
            Assert.False(session.Server.Store.HasLock("analysis:A1001", "jan"), session.EventLog);
        }
    }

    [Fact]
    public void Distributed_analysis_prepared_for_publishing_runs_unattended_and_reports_its_result()
    {
        using (var session = new OfficeHostSession())
        {
            string stored = session.AnalysisWorkbook("Omzet.paxb");
            // The header of the saved file is scrambled before PrepareDistributedAnalysis reads
            // it, and that method returns the path of a prepared copy.
            AnalysisFileHelper.ScrambleFileHeader(stored);
            string prepared = new Analysis().PrepareDistributedAnalysis(stored, "Omzet per klant", (int)AnalysisStartupMode.Publish,
                OfficeHostSession.EnvironmentId, "AN", "A1001", "JanDocumentToken0001");
            try
            {
                // The path is quoted so the host reads it as one argument even if it contains
                // spaces.
                string output = session.Run("open \"" + prepared + "\"");

                var result = new ProcessResult();
                result.Import(File.ReadAllText(ProcessResult.GetResultFilePath(prepared)));
                Assert.True(result.Success, result.ErrorDetail + session.EventLog);
                Assert.Contains("[Excel] closed " + prepared, OfficeHostSession.Step(output, "open \"" + prepared + "\""));
            }
            finally
            {
                // The prepared copy's directory is removed whole here, whether or not the asserts
                // passed.
                Directory.Delete(Path.GetDirectoryName(prepared), true);
            }
        }
    }
}
