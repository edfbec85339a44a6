/*
 * An Excel command that is always enabled and whose execution always returns false without doing
 * any work.
 */
namespace Jalrator.Profit.Office.Analysis
{
    using Microsoft.Office.Interop.Excel;

    using Jalrator.Profit.Office;
    using Jalrator.Profit.Office.Client;

    class OpenAnalysisCommand : AppCommandExcel
    {
        public override bool IsEnabled(object item)
        {
            return true;
        }

        protected override bool OnExecute(object item)
        {
            if (!IsEnabled(item)) return false;

            return false;
        }
    }
}
