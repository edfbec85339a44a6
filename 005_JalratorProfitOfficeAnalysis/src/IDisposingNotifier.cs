using System;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Raises Disposing when the instance is being disposed.
    /// </summary>
    internal interface IDisposingNotifier
    {
        event EventHandler Disposing;
    }
}
