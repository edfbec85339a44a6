namespace Jalrator.Profit.Office.Analysis
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;

    #endregion // Using Directives

    /// <summary>
    /// Represents the view model for the custom function creation wizard.
    /// </summary>
    internal class InsertCustomFormulaViewModel : InsertColumnFormulaViewModel
    {
        #region ## Constructor (internal)

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertCustomFormulaViewModel"/> class.
        /// </summary>
        /// 
        /// <param name="workbook">
        /// A <see cref="ManagedWorkbook"/> object representing the workbook in which the formula
        /// is inserted.
        /// </param>
        internal InsertCustomFormulaViewModel(ManagedWorkbook workbook) : 
            base(workbook, CreateFunctionList())
        {
        }

        #endregion ## Constructor (internal)

        #region ## Public methods

        /// <summary>
        /// Gets the description of the item that must be selected by the user.
        /// </summary>
        /// 
        /// <value>
        /// A <see cref="string"/> object that contains the description of the item that must be
        /// selected by the user.
        /// </value>
        public override string InfoText
        {
            get { return SR.InsertCustomFormulaInfoText; }
        }

        /// <summary>
        /// Gets the label that describes the source of items that must be selected by the user.
        /// </summary>
        /// 
        /// <value>
        /// A <see cref="string"/> object that contains the label that describes the source of items
        /// that must be selected by the user.
        /// </value>
        public override string ItemSelectionText
        {
            get { return SR.FunctionToApply; }
        }

        /// <summary>
        /// Gets the title of the dialog.
        /// </summary>
        /// 
        /// <value>
        /// A <see cref="string"/> object containing the title of the dialog.
        /// </value>
        public override string Title
        {
            get { return SR.InsertPredefinedFunction; }
        }

        #endregion ## Public methods

        #region ## Private methods

        /// <summary>
        /// Adds the specified item to a list of formula items. 
        /// </summary>
        /// 
        /// <param name="list">
        /// A <see cref="List{CustomFormulaItem}"/> object to which the item is added.
        /// </param>
        /// 
        /// <param name="description">
        /// A <see cref="string"/> object that contains the description of the custom function
        /// </param>
        /// 
        /// <param name="formula">
        /// A <see cref="string"/> object that contains the definition of the custom function.
        /// </param>
        private static void AddItem(List<CustomFormulaItem> list, string description, string formula)
        {
            list.Add(new CustomFormulaItem
            {
                Description = description,
                Formula = formula
            });
        }

        /// <summary>
        /// Builds the part of a formula that contains a list of items.
        /// </summary>
        /// 
        /// <param name="items">
        /// The <see cref="string"/> items to include in the list.
        /// </param>
        ///  
        /// <returns>
        /// A <see cref="string"/> object containing the part of a formula that contains a list of
        /// items.
        /// </returns>
        private static string BuildParameterList(params string[] items)
        {
            // Wraps each item in double quotes and separates them with commas, e.g. a, b gives
            // "a","b". Quotes inside an item are not escaped.
            return "\"" + string.Join(@""",""", items) + "\"";
        }

        /// <summary>
        /// Creates a list with predefined custom functions.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="List{CustomFormulaItem}"/> object that contains the list with predefined
        /// functions.
        /// </returns>
        private static List<CustomFormulaItem> CreateFunctionList()
        {
            // Create the day of the week list.
            var dayNames = new string[]
            {
                SR.DayNameMonday,
                SR.DayNameTuesday,
                SR.DayNameWednesday,
                SR.DayNameThursday,
                SR.DayNameFriday,
                SR.DayNameSaturday,
                SR.DayNameSunday
            };
            // These long names are the full localized names; only the two-letter lists below are
            // shortened.
            var dayNameLongList = BuildParameterList(dayNames);
            // Short names are the first two characters; Substring throws if a localized name is
            // shorter than two characters.
            var dayNameShortList = BuildParameterList(dayNames.Select(i => i.Substring(0, 2)).ToArray());

            // Create the month list.
            var monthNames = new string[]
            {
                SR.MonthNameJanuary,
                SR.MonthNameFebruary,
                SR.MonthNameMarch,
                SR.MonthNameApril,
                SR.MonthNameMay,
                SR.MonthNameJune,
                SR.MonthNameJuly,
                SR.MonthNameAugust,
                SR.MonthNameSeptember,
                SR.MonthNameOctober,
                SR.MonthNameNovember,
                SR.MonthNameDecember
            };
            var monthNameLongList = BuildParameterList(monthNames);
            var monthNameShortList = BuildParameterList(monthNames.Select(i => i.Substring(0, 2)).ToArray());

            // Create the predefined custom functions.
            var list = new List<CustomFormulaItem>();
            // In each formula # stands for the referenced cell. Rebuilding the date from year,
            // month and day drops the time part.
            AddItem(list, SR.CalcFieldDateTimeToDate, "=DATE(YEAR(#), MONTH(#), DAY(#))");
            // ISO week number: MOD(8-WEEKDAY(#),7)-3 shifts to the Thursday of the same
            // Monday-based week, whose year is the ISO year; the offset from that year's 1
            // January, corrected for its weekday, divided by 7 gives the week.
            AddItem(list, SR.CalcFieldDateToWeekNumber, "=INT((#-(DATE(YEAR(#+(MOD(8-WEEKDAY(#),7)-3)),1,1))-3+MOD(WEEKDAY(DATE(YEAR(#+(MOD(8-WEEKDAY(#),7)-3)),1,1))+1,7))/7)+1");
            AddItem(list, SR.CalcFieldDateToMonthNumber, "=MONTH(#)");
            AddItem(list, SR.CalcFieldDateToYear, "=YEAR(#)");
            // Return type 2 numbers Monday as 1 and Sunday as 7, matching the Monday-first order
            // of the day name lists.
            AddItem(list, SR.CalcFieldDateToDayOfWeekNumber, "=WEEKDAY(#,2)");
            AddItem(list, SR.CalcFieldDateToDayOgWeekName, "=CHOOSE(WEEKDAY(#,2)," + dayNameLongList + ")");
            AddItem(list, SR.CalcFieldDateToDayOfWeekNameShort, "=CHOOSE(WEEKDAY(#,2)," + dayNameShortList + ")");
            AddItem(list, SR.CalcFieldDateToMonthName, "=CHOOSE(MONTH(#)," + monthNameLongList + ")");
            AddItem(list, SR.CalcFieldDateToMonthNameShort, "=CHOOSE(MONTH(#)," + monthNameShortList + ")");
            // The format "00 " pads the month and adds a space, e.g. month 3 gives "03 " before
            // the name, so text sorts in month order.
            AddItem(list, SR.CalcFieldDateToMonthNumberAndName, "=TEXT(MONTH(#),\"00 \")&CHOOSE(MONTH(#)," + monthNameLongList + ")");
            AddItem(list, SR.CalcFieldDateToMonthNumberAndNameShort, "=TEXT(MONTH(#),\"00 \")&CHOOSE(MONTH(#)," + monthNameShortList + ")");
            // The year part uses the same Thursday shift as the week number, so a date near New
            // Year gets the ISO year of its week, e.g. 2021/53 for the start of January.
            AddItem(list, SR.CalcFieldDateToYearAndWeekNumber, "=TEXT(YEAR(#+(MOD(8-WEEKDAY(#),7)-3)),\"0\")&\"/\"&TEXT(INT((#-(DATE(YEAR(#+(MOD(8-WEEKDAY(#),7)-3)),1,1))-3+MOD(WEEKDAY(DATE(YEAR(#+(MOD(8-WEEKDAY(#),7)-3)),1,1))+1,7))/7)+1,\"00\")");
            AddItem(list, SR.CalcFieldDateToYearAndMonth, "=TEXT(YEAR(#),\"0\")&\"/\"&TEXT(MONTH(#),\"00\")");
            // Months 1 to 3 give 1, 4 to 6 give 2, and 10 to 12 give 4.
            AddItem(list, SR.CalcFieldDateToQuartel, "=1+INT((MONTH(#)-1)/3)");
            AddItem(list, SR.CalcFieldRoundToWholeNumber, "=ROUND(#,0)");
            AddItem(list, SR.CalcFieldAbsoluteVAlue, "=ABS(#)");

            return list;
        }
        #endregion ## Private methods
    }
}
