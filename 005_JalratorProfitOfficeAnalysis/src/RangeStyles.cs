using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Cell styles the add-in applies to the sheets.
    /// </summary>
    internal static class RangeStyles
    {
        /// <summary>
        /// Light yellow, as an Excel BGR color value.
        /// </summary>
        private const int CalculationColumnHeaderColor = 0xCCFFFF;

        /// <summary>
        /// A solid fill marks a header as a styled calculation column header (see
        /// ManagedDataSheet.ValidateCalculationHeader).
        /// </summary>
        public static void ApplyCalculationColumnHeaderStyle(C<Range> range)
        {
            using (var interior = C.Wrap(range.Com.Interior))
            {
                interior.Com.Pattern = XlPattern.xlPatternSolid;
                interior.Com.Color = CalculationColumnHeaderColor;
            }
        }
    }
}
