/*
 * Wraps a SortOrder value so a UI can show it as text taken from SR, while still exposing the raw
 * order.
 */
namespace Jalrator.Profit.Office.Analysis
{
    internal class UISortDirection
    {
        private SortOrder _sortOrder;

        public UISortDirection(SortOrder sortOrder)
        {
            _sortOrder = sortOrder;
        }

        /// <summary>
        /// Only Ascending and Descending map to text; every other SortOrder value makes this getter
        /// throw, so callers should not use it for a general display fallback.
        /// </summary>
        public string Description
        {
            get
            {
                switch (_sortOrder)
                {
                    case SortOrder.Ascending:
                        return SR.SortAscending;

                    case SortOrder.Descending:
                        return SR.SortDescending;

                    default:
                        throw new System.Exception("Unknown sort direction: " + _sortOrder.ToString());
                }
            }
        }

        /// <summary>
        /// The sort order.
        /// </summary>
        public SortOrder SortOrder => _sortOrder;
    }
}
