namespace Jalrator.Profit.Office.Analysis {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
    internal class SR {
        
        public static System.Globalization.CultureInfo Culture {
            get {
                return Keys.Culture;
            }
            set {
                Keys.Culture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Add.
        /// </summary>
        public static string AddButton {
            get {
                return Keys.GetString(Keys.AddButton);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Category.
        /// </summary>
        public static string AddCategory {
            get {
                return Keys.GetString(Keys.AddCategory);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add graph to new sheet with name:.
        /// </summary>
        public static string AddGraphToNewSheetWithName {
            get {
                return Keys.GetString(Keys.AddGraphToNewSheetWithName);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add graph also.
        /// </summary>
        public static string AddPivotGraphAlso {
            get {
                return Keys.GetString(Keys.AddPivotGraphAlso);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert data.
        /// </summary>
        public static string AddToDataSheet {
            get {
                return Keys.GetString(Keys.AddToDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analysis.
        /// </summary>
        public static string Analysis {
            get {
                return Keys.GetString(Keys.Analysis);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JALRATOR Profit Analysis.
        /// </summary>
        public static string ApplicationTitle {
            get {
                return Keys.GetString(Keys.ApplicationTitle);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Apply to data sheet.
        /// </summary>
        public static string ApplyPivotTableToDataSheet {
            get {
                return Keys.GetString(Keys.ApplyPivotTableToDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to cancel the current operation?.
        /// </summary>
        public static string AreYouSureToCancelOperation {
            get {
                return Keys.GetString(Keys.AreYouSureToCancelOperation);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove this category? This will remove all data from the spread sheet..
        /// </summary>
        public static string AreYouSureToRemoveCategory {
            get {
                return Keys.GetString(Keys.AreYouSureToRemoveCategory);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save data before deleting data?.
        /// </summary>
        public static string AskSaveAndClearConfirmation {
            get {
                return Keys.GetString(Keys.AskSaveAndClearConfirmation);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assume.
        /// </summary>
        public static string AssumeButtonText {
            get {
                return Keys.GetString(Keys.AssumeButtonText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Based on column.
        /// </summary>
        public static string BasedOnColumn {
            get {
                return Keys.GetString(Keys.BasedOnColumn);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate value without sign (Abs).
        /// </summary>
        public static string CalcFieldAbsoluteVAlue {
            get {
                return Keys.GetString(Keys.CalcFieldAbsoluteVAlue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date time to date and time.
        /// </summary>
        public static string CalcFieldDateTimeToDate {
            get {
                return Keys.GetString(Keys.CalcFieldDateTimeToDate);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to day of week (mon, tue, ..).
        /// </summary>
        public static string CalcFieldDateToDayOfWeekNameShort {
            get {
                return Keys.GetString(Keys.CalcFieldDateToDayOfWeekNameShort);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to day of week number (0-6, 0 = sunday).
        /// </summary>
        public static string CalcFieldDateToDayOfWeekNumber {
            get {
                return Keys.GetString(Keys.CalcFieldDateToDayOfWeekNumber);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to day of week (sunday, monday, ..).
        /// </summary>
        public static string CalcFieldDateToDayOgWeekName {
            get {
                return Keys.GetString(Keys.CalcFieldDateToDayOgWeekName);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to month name(January, Febuary, ..).
        /// </summary>
        public static string CalcFieldDateToMonthName {
            get {
                return Keys.GetString(Keys.CalcFieldDateToMonthName);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to month name short(Jan, Feb, ..).
        /// </summary>
        public static string CalcFieldDateToMonthNameShort {
            get {
                return Keys.GetString(Keys.CalcFieldDateToMonthNameShort);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to month number (1-12).
        /// </summary>
        public static string CalcFieldDateToMonthNumber {
            get {
                return Keys.GetString(Keys.CalcFieldDateToMonthNumber);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to month number and name(1, .., 11-January,..).
        /// </summary>
        public static string CalcFieldDateToMonthNumberAndName {
            get {
                return Keys.GetString(Keys.CalcFieldDateToMonthNumberAndName);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to month number and name short(1, .., 11-Jan,..).
        /// </summary>
        public static string CalcFieldDateToMonthNumberAndNameShort {
            get {
                return Keys.GetString(Keys.CalcFieldDateToMonthNumberAndNameShort);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to quarter (Q1, Q2, Q3, Q4).
        /// </summary>
        public static string CalcFieldDateToQuartel {
            get {
                return Keys.GetString(Keys.CalcFieldDateToQuartel);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to week number.
        /// </summary>
        public static string CalcFieldDateToWeekNumber {
            get {
                return Keys.GetString(Keys.CalcFieldDateToWeekNumber);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to year.
        /// </summary>
        public static string CalcFieldDateToYear {
            get {
                return Keys.GetString(Keys.CalcFieldDateToYear);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to year and month (2020_1, 2020_2, ..).
        /// </summary>
        public static string CalcFieldDateToYearAndMonth {
            get {
                return Keys.GetString(Keys.CalcFieldDateToYearAndMonth);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert date to year and week number (2020_1, 2020_2, ..).
        /// </summary>
        public static string CalcFieldDateToYearAndWeekNumber {
            get {
                return Keys.GetString(Keys.CalcFieldDateToYearAndWeekNumber);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Round value to whole number.
        /// </summary>
        public static string CalcFieldRoundToWholeNumber {
            get {
                return Keys.GetString(Keys.CalcFieldRoundToWholeNumber);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CalculationField.
        /// </summary>
        public static string CalculationField {
            get {
                return Keys.GetString(Keys.CalculationField);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Cancel.
        /// </summary>
        public static string CancelButtonText {
            get {
                return Keys.GetString(Keys.CancelButtonText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving to Profit can not be completed since the data provided by this analysis is edited by another user..
        /// </summary>
        public static string CanNotSaveDueToInvalidLock {
            get {
                return Keys.GetString(Keys.CanNotSaveDueToInvalidLock);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The refresh data option is only enabled when the JALRATOR Profit Analysis is started from within an JALRATOR Profit environment.\r\nOpen an JALRATOR Profit Analysis from within an JALRATOR Profit environment.\r\nConsult Help for SSO and JALRATOR Profit Analysis.
        /// </summary>
        public static string CanOnlyUpdateWhenStartedInProfit {
            get {
                return Keys.GetString(Keys.CanOnlyUpdateWhenStartedInProfit);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Categories.
        /// </summary>
        public static string Categories {
            get {
                return Keys.GetString(Keys.Categories);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Categories maintenance.
        /// </summary>
        public static string CategoriesMaintenance {
            get {
                return Keys.GetString(Keys.CategoriesMaintenance);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Category.
        /// </summary>
        public static string Category {
            get {
                return Keys.GetString(Keys.Category);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End:.
        /// </summary>
        public static string CategoryItemEndValue {
            get {
                return Keys.GetString(Keys.CategoryItemEndValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start:.
        /// </summary>
        public static string CategoryItemStartValue {
            get {
                return Keys.GetString(Keys.CategoryItemStartValue);
            }
        }

        public static string CategoryMustContainAtLeastTwoItems {
            get {
                return Keys.GetString(Keys.CategoryMustContainAtLeastTwoItems);
            }
        }

        public static string CategoryToApply {
            get {
                return Keys.GetString(Keys.CategoryToApply);
            }
        }

        public static string CategoryValue {
            get {
                return Keys.GetString(Keys.CategoryValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking data sheets structure.
        /// </summary>
        public static string CheckingStructure {
            get {
                return Keys.GetString(Keys.CheckingStructure);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear data sheets.
        /// </summary>
        public static string ClearingData {
            get {
                return Keys.GetString(Keys.ClearingData);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Close.
        /// </summary>
        public static string CloseButton {
            get {
                return Keys.GetString(Keys.CloseButton);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating new data sheet.
        /// </summary>
        public static string CreatingNewDataSheet {
            get {
                return Keys.GetString(Keys.CreatingNewDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The current workbook is saved in an unsupported format.
        ///Save the workbook using an Excel workbook format.
        ///.
        /// </summary>
        public static string CurrentWorkbookIsSavedInUnsupportedFormat {
            get {
                return Keys.GetString(Keys.CurrentWorkbookIsSavedInUnsupportedFormat);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datasheet: .
        /// </summary>
        public static string DataSheetColon {
            get {
                return Keys.GetString(Keys.DataSheetColon);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data sheet Sorting {0}.
        /// </summary>
        public static string DataSheetSorting {
            get {
                return Keys.GetString(Keys.DataSheetSorting);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date value.
        /// </summary>
        public static string DateValue {
            get {
                return Keys.GetString(Keys.DateValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Friday.
        /// </summary>
        public static string DayNameFriday {
            get {
                return Keys.GetString(Keys.DayNameFriday);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monday.
        /// </summary>
        public static string DayNameMonday {
            get {
                return Keys.GetString(Keys.DayNameMonday);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        public static string DayNameSaturday {
            get {
                return Keys.GetString(Keys.DayNameSaturday);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        public static string DayNameSunday {
            get {
                return Keys.GetString(Keys.DayNameSunday);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        public static string DayNameThursday {
            get {
                return Keys.GetString(Keys.DayNameThursday);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        public static string DayNameTuesday {
            get {
                return Keys.GetString(Keys.DayNameTuesday);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        public static string DayNameWednesday {
            get {
                return Keys.GetString(Keys.DayNameWednesday);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string DeleteButton {
            get {
                return Keys.GetString(Keys.DeleteButton);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Description {
            get {
                return Keys.GetString(Keys.Description);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description:.
        /// </summary>
        public static string DescriptionColon {
            get {
                return Keys.GetString(Keys.DescriptionColon);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description used by other category.
        /// </summary>
        public static string DescriptionUsedByOtherCategory {
            get {
                return Keys.GetString(Keys.DescriptionUsedByOtherCategory);
            }
        }
        
        public static string Detail {
            get {
                return Keys.GetString(Keys.Detail);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data sheets belongs to an analysis that was disconnected from the JALRATOR Profit environment {0}..
        /// </summary>
        public static string DisconnectedSheetInfo {
            get {
                return Keys.GetString(Keys.DisconnectedSheetInfo);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear data sheets.
        /// </summary>
        public static string Disconnecting {
            get {
                return Keys.GetString(Keys.Disconnecting);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading JALRATOR Profit Analysis.
        /// </summary>
        public static string DownloadingAnalysis {
            get {
                return Keys.GetString(Keys.DownloadingAnalysis);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Edit.
        /// </summary>
        public static string EditButton {
            get {
                return Keys.GetString(Keys.EditButton);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Category.
        /// </summary>
        public static string EditCategory {
            get {
                return Keys.GetString(Keys.EditCategory);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error details.
        /// </summary>
        public static string ErrorDetailsDialogTitle {
            get {
                return Keys.GetString(Keys.ErrorDetailsDialogTitle);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected error.
        /// </summary>
        public static string ErrorUserDialogTitle {
            get {
                return Keys.GetString(Keys.ErrorUserDialogTitle);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application is not ready. Please try again later..
        /// </summary>
        public static string ExcelNotReady {
            get {
                return Keys.GetString(Keys.ExcelNotReady);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executing macro.
        /// </summary>
        public static string ExecutingMacro {
            get {
                return Keys.GetString(Keys.ExecutingMacro);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Extend bottom of data area.
        /// </summary>
        public static string ExtendBottomOfDataArea {
            get {
                return Keys.GetString(Keys.ExtendBottomOfDataArea);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel is in edit mode. Please press Escape or Enter to exit the edit mode and try again..
        /// </summary>
        public static string FailDueToEditing {
            get {
                return Keys.GetString(Keys.FailDueToEditing);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field.
        /// </summary>
        public static string Field {
            get {
                return Keys.GetString(Keys.Field);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used for data exchange with third parties.
        /// </summary>
        public static string ForThirdPartyExchange {
            get {
                return Keys.GetString(Keys.ForThirdPartyExchange);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _From selection.
        /// </summary>
        public static string FromSelectionButtonText {
            get {
                return Keys.GetString(Keys.FromSelectionButtonText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Function to apply.
        /// </summary>
        public static string FunctionToApply {
            get {
                return Keys.GetString(Keys.FunctionToApply);
            }
        }

        public static string General {
            get {
                return Keys.GetString(Keys.General);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All define data sheets..
        /// </summary>
        public static string GenerateAllDataSheets {
            get {
                return Keys.GetString(Keys.GenerateAllDataSheets);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data sheet.
        /// </summary>
        public static string GenerateCurrentDataSheet {
            get {
                return Keys.GetString(Keys.GenerateCurrentDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate range.
        /// </summary>
        public static string GenerateRange {
            get {
                return Keys.GetString(Keys.GenerateRange);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate a range of values within Excel to be used as categories.
        /// </summary>
        public static string GenerateRangeInfoText {
            get {
                return Keys.GetString(Keys.GenerateRangeInfoText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image value.
        /// </summary>
        public static string ImageValueText {
            get {
                return Keys.GetString(Keys.ImageValueText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _From file.
        /// </summary>
        public static string ImportCategory {
            get {
                return Keys.GetString(Keys.ImportCategory);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create categories based on a file previously saved by a category export action..
        /// </summary>
        public static string ImportCategoryInfoText {
            get {
                return Keys.GetString(Keys.ImportCategoryInfoText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing.
        /// </summary>
        public static string Initializing {
            get {
                return Keys.GetString(Keys.Initializing);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Insert.
        /// </summary>
        public static string Insert {
            get {
                return Keys.GetString(Keys.Insert);
            }
        }

        public static string InsertCategory {
            get {
                return Keys.GetString(Keys.InsertCategory);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert a category and populate the category manually.    
        ///Maximum value may be an expression to infer the start value.
        ///
        ///Examples:
        ///1000 -&gt; 1000, 2000, 3000, .. , 2147483647
        ///(inf) -&gt; 1, 2, 3, .. , 2147483647
        ///.
        /// </summary>
        public static string InsertCategoryInfoText {
            get {
                return Keys.GetString(Keys.InsertCategoryInfoText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert a settings based on a custom formula. The formula must be a valid expression according to the Formulas Reference..
        /// </summary>
        public static string InsertCustomFormulaInfoText {
            get {
                return Keys.GetString(Keys.InsertCustomFormulaInfoText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate a range of values based on a selection..
        /// </summary>
        public static string InsertFromSelectionInfo {
            get {
                return Keys.GetString(Keys.InsertFromSelectionInfo);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert data.
        /// </summary>
        public static string InsertingData {
            get {
                return Keys.GetString(Keys.InsertingData);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert PivotTable.
        /// </summary>
        public static string InsertPivotTable {
            get {
                return Keys.GetString(Keys.InsertPivotTable);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predefined functions.
        /// </summary>
        public static string InsertPredefinedFunction {
            get {
                return Keys.GetString(Keys.InsertPredefinedFunction);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provide a value to &apos;{0}&apos;.
        /// </summary>
        public static string LargestValue {
            get {
                return Keys.GetString(Keys.LargestValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Largest value:.
        /// </summary>
        public static string LargestValueColon {
            get {
                return Keys.GetString(Keys.LargestValueColon);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Largest value must be greater than smallest value..
        /// </summary>
        public static string LargestValueMustBeGreaterThanSmallestValue {
            get {
                return Keys.GetString(Keys.LargestValueMustBeGreaterThanSmallestValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max Value.
        /// </summary>
        public static string MaxValue {
            get {
                return Keys.GetString(Keys.MaxValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MinValue.
        /// </summary>
        public static string MinValue {
            get {
                return Keys.GetString(Keys.MinValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following sheets are missing column headers: .
        /// </summary>
        public static string MissingColunHeaders {
            get {
                return Keys.GetString(Keys.MissingColunHeaders);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no data sheets avaliable.
        /// </summary>
        public static string MissingDataSheet {
            get {
                return Keys.GetString(Keys.MissingDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moment.
        /// </summary>
        public static string Moment {
            get {
                return Keys.GetString(Keys.Moment);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to April.
        /// </summary>
        public static string MonthNameApril {
            get {
                return Keys.GetString(Keys.MonthNameApril);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to August.
        /// </summary>
        public static string MonthNameAugust {
            get {
                return Keys.GetString(Keys.MonthNameAugust);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to December.
        /// </summary>
        public static string MonthNameDecember {
            get {
                return Keys.GetString(Keys.MonthNameDecember);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to February.
        /// </summary>
        public static string MonthNameFebruary {
            get {
                return Keys.GetString(Keys.MonthNameFebruary);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to January.
        /// </summary>
        public static string MonthNameJanuary {
            get {
                return Keys.GetString(Keys.MonthNameJanuary);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to July.
        /// </summary>
        public static string MonthNameJuly {
            get {
                return Keys.GetString(Keys.MonthNameJuly);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to June.
        /// </summary>
        public static string MonthNameJune {
            get {
                return Keys.GetString(Keys.MonthNameJune);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to March.
        /// </summary>
        public static string MonthNameMarch {
            get {
                return Keys.GetString(Keys.MonthNameMarch);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to May.
        /// </summary>
        public static string MonthNameMay {
            get {
                return Keys.GetString(Keys.MonthNameMay);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to November.
        /// </summary>
        public static string MonthNameNovember {
            get {
                return Keys.GetString(Keys.MonthNameNovember);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to October.
        /// </summary>
        public static string MonthNameOctober {
            get {
                return Keys.GetString(Keys.MonthNameOctober);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to September.
        /// </summary>
        public static string MonthNameSeptember {
            get {
                return Keys.GetString(Keys.MonthNameSeptember);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To generate data based upon the range contain only one infinite value..
        /// </summary>
        public static string MultipleInfiniteMinValuesInSelection {
            get {
                return Keys.GetString(Keys.MultipleInfiniteMinValuesInSelection);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New category.
        /// </summary>
        public static string NewCategory {
            get {
                return Keys.GetString(Keys.NewCategory);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New column.
        /// </summary>
        public static string NewColumnDescription {
            get {
                return Keys.GetString(Keys.NewColumnDescription);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New data sheet.
        /// </summary>
        public static string NewDataSheetname {
            get {
                return Keys.GetString(Keys.NewDataSheetname);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Graph.
        /// </summary>
        public static string NewGraphSheetName {
            get {
                return Keys.GetString(Keys.NewGraphSheetName);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pivot.
        /// </summary>
        public static string NewPivotSheetName {
            get {
                return Keys.GetString(Keys.NewPivotSheetName);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a column to remove..
        /// </summary>
        public static string NoColumnSelected {
            get {
                return Keys.GetString(Keys.NoColumnSelected);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no data sheets avaliable.
        /// </summary>
        public static string NoDataSheetsAvaliable {
            get {
                return Keys.GetString(Keys.NoDataSheetsAvaliable);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No free column left, click &apos;Extend bottom of data area&apos; to free additional rows..
        /// </summary>
        public static string NoFreeColumnLeft {
            get {
                return Keys.GetString(Keys.NoFreeColumnLeft);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string None {
            get {
                return Keys.GetString(Keys.None);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel the refresh since there are no data sheets updated..
        /// </summary>
        public static string NoSaveAllowed {
            get {
                return Keys.GetString(Keys.NoSaveAllowed);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numeric value.
        /// </summary>
        public static string NumericValue {
            get {
                return Keys.GetString(Keys.NumericValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Ok.
        /// </summary>
        public static string OkButtonText {
            get {
                return Keys.GetString(Keys.OkButtonText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opening JALRATOR Profit Analysis.
        /// </summary>
        public static string OpenAnalysis {
            get {
                return Keys.GetString(Keys.OpenAnalysis);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Graph.
        /// </summary>
        public static string PivotGraph {
            get {
                return Keys.GetString(Keys.PivotGraph);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pivot.
        /// </summary>
        public static string PivotTable {
            get {
                return Keys.GetString(Keys.PivotTable);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JALRATOR Profit Analysis.
        /// </summary>
        public static string ProfitAnalysis {
            get {
                return Keys.GetString(Keys.ProfitAnalysis);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Range.
        /// </summary>
        public static string RangeButtonText {
            get {
                return Keys.GetString(Keys.RangeButtonText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recreating.
        /// </summary>
        public static string RecreatingAllDataSheets {
            get {
                return Keys.GetString(Keys.RecreatingAllDataSheets);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recreating {0}.
        /// </summary>
        public static string RecreatingDataSheet {
            get {
                return Keys.GetString(Keys.RecreatingDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing all data.
        /// </summary>
        public static string RemoveAllData {
            get {
                return Keys.GetString(Keys.RemoveAllData);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Remove.
        /// </summary>
        public static string RemoveCategory {
            get {
                return Keys.GetString(Keys.RemoveCategory);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing columns.
        /// </summary>
        public static string RemovingColumns {
            get {
                return Keys.GetString(Keys.RemovingColumns);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore column header texts.
        /// </summary>
        public static string RestoreColumnHEaderTexts {
            get {
                return Keys.GetString(Keys.RestoreColumnHEaderTexts);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving data.
        /// </summary>
        public static string RetrievingData {
            get {
                return Keys.GetString(Keys.RetrievingData);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrieving data from server.
        /// </summary>
        public static string RetrievingDataFromServer {
            get {
                return Keys.GetString(Keys.RetrievingDataFromServer);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _Save in Profit.
        /// </summary>
        public static string SaveInProfit {
            get {
                return Keys.GetString(Keys.SaveInProfit);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _Save.
        /// </summary>
        public static string SaveTitle {
            get {
                return Keys.GetString(Keys.SaveTitle);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving.
        /// </summary>
        public static string SavingInProfit {
            get {
                return Keys.GetString(Keys.SavingInProfit);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving local file.
        /// </summary>
        public static string SavingLocalFile {
            get {
                return Keys.GetString(Keys.SavingLocalFile);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving structural changes.
        /// </summary>
        public static string SavingStructuralChanges {
            get {
                return Keys.GetString(Keys.SavingStructuralChanges);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sequence.
        /// </summary>
        public static string Sequence {
            get {
                return Keys.GetString(Keys.Sequence);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string Settings {
            get {
                return Keys.GetString(Keys.Settings);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sheet &apos;{0}&apos; already exists..
        /// </summary>
        public static string SheetAlreadyExists {
            get {
                return Keys.GetString(Keys.SheetAlreadyExists);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sheet names may only differ by case..
        /// </summary>
        public static string SheetNamesMatchNotAllowed {
            get {
                return Keys.GetString(Keys.SheetNamesMatchNotAllowed);
            }
        }
        
        public static string SmallestValue {
            get {
                return Keys.GetString(Keys.SmallestValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smallest value:.
        /// </summary>
        public static string SmallestValueColon {
            get {
                return Keys.GetString(Keys.SmallestValueColon);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A to Z.
        /// </summary>
        public static string SortAscending {
            get {
                return Keys.GetString(Keys.SortAscending);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Z to A.
        /// </summary>
        public static string SortDescending {
            get {
                return Keys.GetString(Keys.SortDescending);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort by.
        /// </summary>
        public static string SortFirst {
            get {
                return Keys.GetString(Keys.SortFirst);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sorting.
        /// </summary>
        public static string Sorting {
            get {
                return Keys.GetString(Keys.Sorting);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Then by.
        /// </summary>
        public static string SortNext {
            get {
                return Keys.GetString(Keys.SortNext);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        public static string SourceDataSheet {
            get {
                return Keys.GetString(Keys.SourceDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start from value.
        /// </summary>
        public static string StartFromValue {
            get {
                return Keys.GetString(Keys.StartFromValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step size:.
        /// </summary>
        public static string StepSize {
            get {
                return Keys.GetString(Keys.StepSize);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step size cannot be larger than the difference between min and max values..
        /// </summary>
        public static string StepSizeCanNotBeLargerThanMinMaxDifference {
            get {
                return Keys.GetString(Keys.StepSizeCanNotBeLargerThanMinMaxDifference);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step size:.
        /// </summary>
        public static string StepSizeColon {
            get {
                return Keys.GetString(Keys.StepSizeColon);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step size must be greater than zero..
        /// </summary>
        public static string StepSizeMustBeGreaterThanZero {
            get {
                return Keys.GetString(Keys.StepSizeMustBeGreaterThanZero);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string TextValue {
            get {
                return Keys.GetString(Keys.TextValue);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected error..
        /// </summary>
        public static string UnexpectedError {
            get {
                return Keys.GetString(Keys.UnexpectedError);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All data sheets.
        /// </summary>
        public static string UpdateAllDataSheets {
            get {
                return Keys.GetString(Keys.UpdateAllDataSheets);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data sheet.
        /// </summary>
        public static string UpdateCurrentDataSheet {
            get {
                return Keys.GetString(Keys.UpdateCurrentDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string UpdateDataSheet {
            get {
                return Keys.GetString(Keys.UpdateDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update the previously inserted data and layout in the selected data sheet with new data. This does not affect the data sheet settings..
        /// </summary>
        public static string UpdateDataSheetInfoText {
            get {
                return Keys.GetString(Keys.UpdateDataSheetInfoText);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating.
        /// </summary>
        public static string Updating {
            get {
                return Keys.GetString(Keys.Updating);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating.
        /// </summary>
        public static string UpdatingAllDataSheets {
            get {
                return Keys.GetString(Keys.UpdatingAllDataSheets);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Calculated fields are restored..
        /// </summary>
        public static string UpdatingCalculationFields {
            get {
                return Keys.GetString(Keys.UpdatingCalculationFields);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Updating {0}.
        /// </summary>
        public static string UpdatingDataSheet {
            get {
                return Keys.GetString(Keys.UpdatingDataSheet);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Up to.
        /// </summary>
        public static string UpTo {
            get {
                return Keys.GetString(Keys.UpTo);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Values.
        /// </summary>
        public static string Values {
            get {
                return Keys.GetString(Keys.Values);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The workbook is corrupted..
        /// </summary>
        public static string WorkbookCorrupted {
            get {
                return Keys.GetString(Keys.WorkbookCorrupted);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion failed for value &apos;{0}&apos; to type &apos;{1}&apos;.
        /// </summary>
        public static string CategoryValueConversionFailed(string input, string type) {
            return Keys.GetString(Keys.CategoryValueConversionFailed, input, type);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not clear the data source information for one or more pivot tables in the analysis.
        ///
        ///{0}.
        /// </summary>
        public static string ClearingPivotCachesFailed(string info) {
            return Keys.GetString(Keys.ClearingPivotCachesFailed, info);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit without saving {0}?.
        /// </summary>
        public static string ConfirmExitWihtoutSaving(string name) {
            return Keys.GetString(Keys.ConfirmExitWihtoutSaving, name);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to data sheet: {0}.
        /// </summary>
        public static string DataSheet(string sheetName) {
            return Keys.GetString(Keys.DataSheet, sheetName);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The {0} sheets in the workbook are corrupt and not valid data sheets anymore. Create the sheets with Analysis Tool and/or check Excel Cut/Copy/Insert/Formulate usage..
        /// </summary>
        public static string DataSheetCorrupted(string dataSourceNames) {
            return Keys.GetString(Keys.DataSheetCorrupted, dataSourceNames);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The &apos;{0}&apos; environment cannot be modified in a disconnected workbook, remove the data or use a new workbook..
        /// </summary>
        public static string DisconnectedWorkbookEditModeError(string environmentName) {
            return Keys.GetString(Keys.DisconnectedWorkbookEditModeError, environmentName);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlimited edits are only allowed if the analysis is refreshed with data from &apos;{0}&apos;, remove the data or use a new workbook..
        /// </summary>
        public static string DisconnectedWorkbookInfo(string environmentName) {
            return Keys.GetString(Keys.DisconnectedWorkbookInfo, environmentName);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}: Data exceeds range, insert extra rows in Excel to be able to insert {1} rows at once..
        /// </summary>
        public static string FailedUpdateOutOfRange(string sheetName, int freeCount) {
            return Keys.GetString(Keys.FailedUpdateOutOfRange, sheetName, freeCount);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid date, {0}.
        /// </summary>
        public static string InvalidDate(string input) {
            return Keys.GetString(Keys.InvalidDate, input);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The minimum value {0} is invalid. Line number: {1}, Type: {2}.
        /// </summary>
        public static string InvalidMinValueInSelection(object minValue, int lineNumber, string typeName) {
            return Keys.GetString(Keys.InvalidMinValueInSelection, minValue, lineNumber, typeName);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid number, {0}.
        /// </summary>
        public static string InvalidNumber(string input) {
            return Keys.GetString(Keys.InvalidNumber, input);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value &apos;{0}&apos; in Excel is invalid and should not be used..
        /// </summary>
        public static string InvalidValue(string value) {
            return Keys.GetString(Keys.InvalidValue, value);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} value must be provided..
        /// </summary>
        public static string MandatoryMessage(string item) {
            return Keys.GetString(Keys.MandatoryMessage, item);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only {0} rows are allowed to be selected..
        /// </summary>
        public static string MaxRowCountSelection(int maxRowCount) {
            return Keys.GetString(Keys.MaxRowCountSelection, maxRowCount);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provide a value to &apos;{0}&apos;.
        /// </summary>
        public static string MissingMandatoryField(string fieldDescription) {
            return Keys.GetString(Keys.MissingMandatoryField, fieldDescription);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moving column &apos;{0}&apos;.
        /// </summary>
        public static string MovingColumn(string columnHeader) {
            return Keys.GetString(Keys.MovingColumn, columnHeader);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pivot Cache {0}.
        /// </summary>
        public static string PivotCacheReferenceText(int pivotCacheIndex) {
            return Keys.GetString(Keys.PivotCacheReferenceText, pivotCacheIndex);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pivot Table &apos;{0}&apos; On Page &apos;{1}&apos; (internal).
        /// </summary>
        public static string PivotTableReferenceText(string pivotTableName, string sheetName) {
            return Keys.GetString(Keys.PivotTableReferenceText, pivotTableName, sheetName);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requesting JALRATOR Profit Analysis, {0}.
        /// </summary>
        public static string RequestingAnalysis(string description) {
            return Keys.GetString(Keys.RequestingAnalysis, description);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The sheet integrity of sheet &apos;{0}&apos; has been compromised. Eg. The sheet structure is different and there are spacer rows or column between data fields, or formulas added, or reorder not allowed for format. Recreate the data sheet with JALRATOR Profit Analysis..
        /// </summary>
        public static string SheetIntegrityCompromised(string sheetName) {
            return Keys.GetString(Keys.SheetIntegrityCompromised, sheetName);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A sheet name cannot contain &apos;{0}&apos;..
        /// </summary>
        public static string SheetNameInvalidChars(string invalidChars) {
            return Keys.GetString(Keys.SheetNameInvalidChars, invalidChars);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sheet &apos;{0}&apos; update was cancelled because the analysis unexpectedly changed from &apos;{1}&apos; to &apos;{2}&apos;..
        /// </summary>
        public static string SheetUpdateFailedByMetaDataMismatch(string sheetName, string viewName) {
            return Keys.GetString(Keys.SheetUpdateFailedByMetaDataMismatch, sheetName, viewName);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provide a value to &apos;{0}&apos;.
        /// </summary>
        public static string StepSizeExceedsMaxSteps(int maxSteps) {
            return Keys.GetString(Keys.StepSizeExceedsMaxSteps, maxSteps);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value &apos;{0}&apos; is already in used, please use another value..
        /// </summary>
        public static string ValueIsUsedAlready(string value) {
            return Keys.GetString(Keys.ValueIsUsedAlready, value);
        }


        [System.CodeDom.Compiler.GeneratedCodeAttribute("LannetixResourceTool", "1.0.0.0")]
        private class Keys {
            
            private static System.Globalization.CultureInfo _culture;
            
            public const string AddButton = "AddButton";
            
            public const string AddCategory = "AddCategory";
            
            public const string AddGraphToNewSheetWithName = "AddGraphToNewSheetWithName";
            
            public const string AddPivotGraphAlso = "AddPivotGraphAlso";
            
            public const string AddToDataSheet = "AddToDataSheet";
            
            public const string Analysis = "Analysis";
            
            public const string ApplicationTitle = "ApplicationTitle";
            
            public const string ApplyPivotTableToDataSheet = "ApplyPivotTableToDataSheet";
            
            public const string AreYouSureToCancelOperation = "AreYouSureToCancelOperation";
            
            public const string AreYouSureToRemoveCategory = "AreYouSureToRemoveCategory";
            
            public const string AskSaveAndClearConfirmation = "AskSaveAndClearConfirmation";
            
            public const string AssumeButtonText = "AssumeButtonText";
            
            public const string BasedOnColumn = "BasedOnColumn";
            
            public const string CalcFieldAbsoluteVAlue = "CalcFieldAbsoluteVAlue";
            
            public const string CalcFieldDateTimeToDate = "CalcFieldDateTimeToDate";
            
            public const string CalcFieldDateToDayOfWeekNameShort = "CalcFieldDateToDayOfWeekNameShort";
            
            public const string CalcFieldDateToDayOfWeekNumber = "CalcFieldDateToDayOfWeekNumber";
            
            public const string CalcFieldDateToDayOgWeekName = "CalcFieldDateToDayOgWeekName";
            
            public const string CalcFieldDateToMonthName = "CalcFieldDateToMonthName";
            
            public const string CalcFieldDateToMonthNameShort = "CalcFieldDateToMonthNameShort";
            
            public const string CalcFieldDateToMonthNumber = "CalcFieldDateToMonthNumber";
            
            public const string CalcFieldDateToMonthNumberAndName = "CalcFieldDateToMonthNumberAndName";
            
            public const string CalcFieldDateToMonthNumberAndNameShort = "CalcFieldDateToMonthNumberAndNameShort";
            
            public const string CalcFieldDateToQuartel = "CalcFieldDateToQuartel";
            
            public const string CalcFieldDateToWeekNumber = "CalcFieldDateToWeekNumber";
            
            public const string CalcFieldDateToYear = "CalcFieldDateToYear";
            
            public const string CalcFieldDateToYearAndMonth = "CalcFieldDateToYearAndMonth";
            
            public const string CalcFieldDateToYearAndWeekNumber = "CalcFieldDateToYearAndWeekNumber";
            
            public const string CalcFieldRoundToWholeNumber = "CalcFieldRoundToWholeNumber";
            
            public const string CalculationField = "CalculationField";
            
            public const string CancelButtonText = "CancelButtonText";
            
            public const string CanNotSaveDueToInvalidLock = "CanNotSaveDueToInvalidLock";
            
            public const string CanOnlyUpdateWhenStartedInProfit = "CanOnlyUpdateWhenStartedInProfit";
            
            public const string Categories = "Categories";
            
            public const string CategoriesMaintenance = "CategoriesMaintenance";
            
            public const string Category = "Category";
            
            public const string CategoryItemEndValue = "CategoryItemEndValue";
            
            public const string CategoryItemStartValue = "CategoryItemStartValue";
            
            public const string CategoryMustContainAtLeastTwoItems = "CategoryMustContainAtLeastTwoItems";
            
            public const string CategoryToApply = "CategoryToApply";
            
            public const string CategoryValue = "CategoryValue";
            
            public const string CategoryValueConversionFailed = "CategoryValueConversionFailed";
            
            public const string CheckingStructure = "CheckingStructure";
            
            public const string ClearingData = "ClearingData";
            
            public const string ClearingPivotCachesFailed = "ClearingPivotCachesFailed";
            
            public const string CloseButton = "CloseButton";
            
            public const string ConfirmExitWihtoutSaving = "ConfirmExitWihtoutSaving";

            public const string CreatingNewDataSheet = "CreatingNewDataSheet";
            
            public const string CurrentWorkbookIsSavedInUnsupportedFormat = "CurrentWorkbookIsSavedInUnsupportedFormat";
            
            public const string DataSheet = "DataSheet";
            
            public const string DataSheetColon = "DataSheetColon";
            
            public const string DataSheetCorrupted = "DataSheetCorrupted";
            
            public const string DataSheetSorting = "DataSheetSorting";
            
            public const string DateValue = "DateValue";
            
            public const string DayNameFriday = "DayNameFriday";
            
            public const string DayNameMonday = "DayNameMonday";
            
            public const string DayNameSaturday = "DayNameSaturday";
            
            public const string DayNameSunday = "DayNameSunday";
            
            public const string DayNameThursday = "DayNameThursday";
            
            public const string DayNameTuesday = "DayNameTuesday";
            
            public const string DayNameWednesday = "DayNameWednesday";
            
            public const string DeleteButton = "DeleteButton";
            
            public const string Description = "Description";
            
            public const string DescriptionColon = "DescriptionColon";
            
            public const string DescriptionUsedByOtherCategory = "DescriptionUsedByOtherCategory";
            
            public const string Detail = "Detail";
            
            public const string DisconnectedSheetInfo = "DisconnectedSheetInfo";
            
            public const string DisconnectedWorkbookEditModeError = "DisconnectedWorkbookEditModeError";
            
            public const string DisconnectedWorkbookInfo = "DisconnectedWorkbookInfo";
            
            public const string Disconnecting = "Disconnecting";
            
            public const string DownloadingAnalysis = "DownloadingAnalysis";
            
            public const string EditButton = "EditButton";
            
            public const string EditCategory = "EditCategory";
            
            public const string ErrorDetailsDialogTitle = "ErrorDetailsDialogTitle";
            
            public const string ErrorUserDialogTitle = "ErrorUserDialogTitle";
            
            public const string ExcelNotReady = "ExcelNotReady";
            
            public const string ExecutingMacro = "ExecutingMacro";
            
            public const string ExtendBottomOfDataArea = "ExtendBottomOfDataArea";
            
            public const string FailDueToEditing = "FailDueToEditing";
            
            public const string FailedUpdateOutOfRange = "FailedUpdateOutOfRange";
            
            public const string Field = "Field";
            
            public const string ForThirdPartyExchange = "ForThirdPartyExchange";
            
            public const string FromSelectionButtonText = "FromSelectionButtonText";
            
            public const string FunctionToApply = "FunctionToApply";

            public const string General = "General";

            public const string GenerateAllDataSheets = "GenerateAllDataSheets";
            
            public const string GenerateCurrentDataSheet = "GenerateCurrentDataSheet";
            
            public const string GenerateRange = "GenerateRange";
            
            public const string GenerateRangeInfoText = "GenerateRangeInfoText";
            
            public const string ImageValueText = "ImageValueText";
            
            public const string ImportCategory = "ImportCategory";
            
            public const string ImportCategoryInfoText = "ImportCategoryInfoText";
            
            public const string Initializing = "Initializing";
            
            public const string Insert = "Insert";

            public const string InsertCategory = "InsertCategory";
            
            public const string InsertCategoryInfoText = "InsertCategoryInfoText";
            
            public const string InsertCustomFormulaInfoText = "InsertCustomFormulaInfoText";
            
            public const string InsertFromSelectionInfo = "InsertFromSelectionInfo";
            
            public const string InsertingData = "InsertingData";
            
            public const string InsertPivotTable = "InsertPivotTable";
            
            public const string InsertPredefinedFunction = "InsertPredefinedFunction";
            
            public const string InvalidDate = "InvalidDate";
            
            public const string InvalidMinValueInSelection = "InvalidMinValueInSelection";
            
            public const string InvalidNumber = "InvalidNumber";
            
            public const string InvalidValue = "InvalidValue";
            
            public const string LargestValue = "LargestValue";
            
            public const string LargestValueColon = "LargestValueColon";
            
            public const string LargestValueMustBeGreaterThanSmallestValue = "LargestValueMustBeGreaterThanSmallestValue";
            
            public const string MandatoryMessage = "MandatoryMessage";
            
            public const string MaxRowCountSelection = "MaxRowCountSelection";
            
            public const string MaxValue = "MaxValue";
            
            public const string MinValue = "MinValue";
            
            public const string MissingColunHeaders = "MissingColunHeaders";
            
            public const string MissingDataSheet = "MissingDataSheet";
            
            public const string MissingMandatoryField = "MissingMandatoryField";
            
            public const string Moment = "Moment";
            
            public const string MonthNameApril = "MonthNameApril";
            
            public const string MonthNameAugust = "MonthNameAugust";
            
            public const string MonthNameDecember = "MonthNameDecember";
            
            public const string MonthNameFebruary = "MonthNameFebruary";
            
            public const string MonthNameJanuary = "MonthNameJanuary";
            
            public const string MonthNameJuly = "MonthNameJuly";
            
            public const string MonthNameJune = "MonthNameJune";
            
            public const string MonthNameMarch = "MonthNameMarch";
            
            public const string MonthNameMay = "MonthNameMay";
            
            public const string MonthNameNovember = "MonthNameNovember";
            
            public const string MonthNameOctober = "MonthNameOctober";
            
            public const string MonthNameSeptember = "MonthNameSeptember";
            
            public const string MovingColumn = "MovingColumn";
            
            public const string MultipleInfiniteMinValuesInSelection = "MultipleInfiniteMinValuesInSelection";
            
            public const string NewCategory = "NewCategory";
            
            public const string NewColumnDescription = "NewColumnDescription";
            
            public const string NewDataSheetname = "NewDataSheetname";
            
            public const string NewGraphSheetName = "NewGraphSheetName";
            
            public const string NewPivotSheetName = "NewPivotSheetName";
            
            public const string NoColumnSelected = "NoColumnSelected";
            
            public const string NoDataSheetsAvaliable = "NoDataSheetsAvaliable";
            
            public const string NoFreeColumnLeft = "NoFreeColumnLeft";
            
            public const string None = "None";
            
            public const string NoSaveAllowed = "NoSaveAllowed";
            
            public const string NumericValue = "NumericValue";
            
            public const string OkButtonText = "OkButtonText";
            
            public const string OpenAnalysis = "OpenAnalysis";
            
            public const string PivotCacheReferenceText = "PivotCacheReferenceText";
            
            public const string PivotGraph = "PivotGraph";
            
            public const string PivotTable = "PivotTable";
            
            public const string PivotTableReferenceText = "PivotTableReferenceText";
            
            public const string ProfitAnalysis = "ProfitAnalysis";
            
            public const string RangeButtonText = "RangeButtonText";
            
            public const string RecreatingAllDataSheets = "RecreatingAllDataSheets";
            
            public const string RecreatingDataSheet = "RecreatingDataSheet";
            
            public const string RemoveAllData = "RemoveAllData";
            
            public const string RemoveCategory = "RemoveCategory";
            
            public const string RemovingColumns = "RemovingColumns";
            
            public const string RequestingAnalysis = "RequestingAnalysis";
            
            public const string RestoreColumnHEaderTexts = "RestoreColumnHEaderTexts";
            
            public const string RetrievingData = "RetrievingData";
            
            public const string RetrievingDataFromServer = "RetrievingDataFromServer";

            public const string SaveInProfit = "SaveInProfit";

            public const string SaveTitle = "SaveTitle";
            
            public const string SavingInProfit = "SavingInProfit";
            
            public const string SavingLocalFile = "SavingLocalFile";
            
            public const string SavingStructuralChanges = "SavingStructuralChanges";
            
            public const string Sequence = "Sequence";
            
            public const string Settings = "Settings";
            
            public const string SheetAlreadyExists = "SheetAlreadyExists";
            
            public const string SheetIntegrityCompromised = "SheetIntegrityCompromised";
            
            public const string SheetNameInvalidChars = "SheetNameInvalidChars";
            
            public const string SheetNamesMatchNotAllowed = "SheetNamesMatchNotAllowed";
            
            public const string SheetUpdateFailedByMetaDataMismatch = "SheetUpdateFailedByMetaDataMismatch";

            public const string SmallestValue = "SmallestValue";

            public const string SmallestValueColon = "SmallestValueColon";

            public const string SortAscending = "SortAscending";
            
            public const string SortDescending = "SortDescending";
            
            public const string SortFirst = "SortFirst";
            
            public const string Sorting = "Sorting";
            
            public const string SortNext = "SortNext";
            
            public const string SourceDataSheet = "SourceDataSheet";
            
            public const string StartFromValue = "StartFromValue";
            
            public const string StepSize = "StepSize";
            
            public const string StepSizeCanNotBeLargerThanMinMaxDifference = "StepSizeCanNotBeLargerThanMinMaxDifference";
            
            public const string StepSizeColon = "StepSizeColon";
            
            public const string StepSizeExceedsMaxSteps = "StepSizeExceedsMaxSteps";
            
            public const string StepSizeMustBeGreaterThanZero = "StepSizeMustBeGreaterThanZero";
            
            public const string TextValue = "TextValue";
            
            public const string UnexpectedError = "UnexpectedError";
            
            public const string UpdateAllDataSheets = "UpdateAllDataSheets";
            
            public const string UpdateCurrentDataSheet = "UpdateCurrentDataSheet";
            
            public const string UpdateDataSheet = "UpdateDataSheet";
            
            public const string UpdateDataSheetInfoText = "UpdateDataSheetInfoText";
            
            public const string Updating = "Updating";
            
            public const string UpdatingAllDataSheets = "UpdatingAllDataSheets";

            public const string UpdatingCalculationFields = "UpdatingCalculationFields";
            
            public const string UpdatingDataSheet = "UpdatingDataSheet";
            
            public const string UpTo = "UpTo";
            
            public const string ValueIsUsedAlready = "ValueIsUsedAlready";
            
            public const string Values = "Values";
            
            public const string WorkbookCorrupted = "WorkbookCorrupted";
            
            private Keys() {
            }
            
            public static System.Globalization.CultureInfo Culture {
                get {
                    return _culture;
                }
                set {
                    _culture = value;
                }
            }

            public static string GetString(string key, params object[] args) {
                string result = _resourceManager.GetString(key, _culture);
                result = string.Format(result, args);
                return result;
            }

            public static string GetString(string key) {
                return _resourceManager.GetString(key, _culture);
            }

            private static System.Resources.ResourceManager _resourceManager = new System.Resources.ResourceManager(typeof(SR));
        }
    }
}
