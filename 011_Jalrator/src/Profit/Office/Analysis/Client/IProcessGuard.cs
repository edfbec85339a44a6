/*
 * Monitors a process by main window handle and reports termination.
 */
using System;
namespace Jalrator.Profit.Office.Analysis.Client
{
    public interface IProcessGuard
    {
        bool IsProcessTerminated { get; }
        void Monitor(IntPtr mainWindowHandle);
    }
}
