/*
 * Wraps a System.Threading.Timer that raises Tick on a thread-pool thread every Interval
 * milliseconds between Start and Stop, and releases the timer on dispose.
 */
using System;
using System.Threading;

namespace Jalrator.Profit.Office.Analysis
{
    public class ThreadTimer : DisposableTracker
    {
        private Timer _timer;
        private Int32 _interval;
        private Boolean _isRunning;

        public event EventHandler Tick;

        public ThreadTimer(Int32 interval = Timeout.Infinite)
        {
            _interval = interval;
            // The callback-only constructor leaves the timer idle until Start calls Change.
            _timer = new Timer(OnTick);
        }

        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Disposer.Dispose(ref _timer);
            }
        }

        public void Start()
        {
            _isRunning = true;
            // With the default Timeout.Infinite interval the timer never fires, even though
            // IsRunning becomes true.
            _timer.Change(_interval, _interval);
        }

        public void Stop()
        {
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
            _isRunning = false;
        }

        public Int32 Interval
        {
            get { return _interval; }
            set
            {
                if (_interval != value)
                {
                    _interval = value;
                    // A changed value restarts the timer with the new period, and starts it even
                    // if it was stopped; assigning the same value does nothing.
                    Start();
                }
            }
        }

        public Boolean IsRunning
        {
            get { return _isRunning; }
        }

        private void OnTick(Object state)
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
