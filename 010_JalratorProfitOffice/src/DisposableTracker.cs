/*
 * Base for the dispose pattern: Dispose() calls Dispose(true) and suppresses finalization, while
 * the finalizer calls Dispose(false). Subclasses override Dispose(bool) and release managed
 * resources only when disposing is true.
 */
using System;

namespace Jalrator.Profit.Office
{    
    public abstract class DisposableTracker : IDisposable
    {
        protected DisposableTracker()
        {
        }

        ~DisposableTracker()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
