/*
 * Event data with a nullable Cancelled flag; only true counts as a cancel.
 */
namespace Jalrator.Profit.Office.Analysis
{
    using System;

    public class CancelEventArgs : EventArgs
    {
        public bool? Cancelled { get; set; }
    }
}
