/*
 * Defines logon kinds and analysis execution modes; Interactive starts at 2, so the implicit
 * values run 3 to 5, then 8 and 9 after Unlock, leaving 6 unused.
 */
using Jalrator.Profit.Office;
namespace Jalrator.Profit.Office.Analysis.Client
{
    public enum LogonType
    {
        Interactive = 2,
        Network,
        Batch,
        Service,
        Unlock = 7,
        NetworkCleartext,
        NewCredentials,
    }

    public enum AnalysisExecutionMode
    {
        Interactive,
        UnattendedBlocking,
        UnattendedNoBlocking
    }
}
