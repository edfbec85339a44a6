namespace Jalrator.Profit.Office
{
    using System;

    /// <summary>
    /// Provides helper methods regarding Profit datatypes, lay-out and behavior.
    /// </summary>
    public static class ProfitHelper
    {
        /// <summary>
        /// Determines whether a specified Profit Lannetix Data Type is a numeric one. 
        /// </summary>
        /// <param name="dataType">The data type.</param>
        /// <returns>True when numeric, otherwise false.</returns>
        public static bool IsNumericDataType(this ProfitLannetixDataType dataType)
        {
            // Every member not listed below falls to the default and counts as non-numeric, so a
            // new numeric type must be added here as well.
            switch (dataType)
            {
                case ProfitLannetixDataType.Int:
                case ProfitLannetixDataType.Currency:
                case ProfitLannetixDataType.Amount:
				// TimeSpan and SepaPercentage count as numeric here alongside the integer and
				// floating types.
				case ProfitLannetixDataType.TimeSpan:
				case ProfitLannetixDataType.SepaPercentage:
                case ProfitLannetixDataType.LongInt:
                case ProfitLannetixDataType.Double:
                case ProfitLannetixDataType.SetNumber:
                case ProfitLannetixDataType.Float:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether a specified Profit Lannetix Data Type is a text one. 
        /// </summary>
        /// <param name="dataType">The data type.</param>
        /// <returns>True when text, otherwise false.</returns>
        public static bool IsTextDataType(this ProfitLannetixDataType dataType)
        {
            // Date, Time, Bool and Guid count as text here, so a type can be in neither this list
            // nor the numeric one.
            switch (dataType)
            {
                case ProfitLannetixDataType.Char:
                case ProfitLannetixDataType.Date:
                case ProfitLannetixDataType.Time:
                case ProfitLannetixDataType.Blob:
                case ProfitLannetixDataType.Guid:
                case ProfitLannetixDataType.XmlHandle:
                case ProfitLannetixDataType.Short:
                case ProfitLannetixDataType.Bool:
                case ProfitLannetixDataType.IbanNr:
                    return true;
            }
            // Any member not listed above, including any added later, counts as non-text.
            return false;
        }
    }
}
