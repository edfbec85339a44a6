/*
 * A direct Dispose runs Dispose(true) and cancels finalization. Otherwise the finalizer runs
 * Dispose(false).
 */
using System;

namespace Jalrator.Profit.Office.Addin.Client
{
    public abstract class RibbonCommandBase : IDisposable
    {
        protected abstract void Dispose(bool disposing);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~RibbonCommandBase()
        {
            Dispose(false);
        }
    }
}
