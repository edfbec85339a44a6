namespace Jalrator.Profit.Office.Analysis
{
    using System;
    using System.Threading;

    /// <summary>
    /// Defines the cancellation that will manage the way the cancellation process is proceeding.
    /// </summary>
    class ProgressCancellation : OptionalProgressItem
    {
        ViewModelProperty<bool> _isAllowed, _isCancelled, _isRunning, _isEnabled;
        ViewModelProperty<string> _question;
        /// <summary>
        /// The source can be replaced by ImportFrom, so tokens taken before that stay tied to the
        /// previous source.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        object _lock = new object();

        public event EventHandler CancelRequested;

        /// <summary>
        /// Creates a new instance of the ProgressCancellation class.
        /// </summary>
        public ProgressCancellation()
            : base()
        {
            _isAllowed = this.CreateProperty(() => this.IsAllowed);
            _isAllowed.SetInitialValue(true);
            _isCancelled = this.CreateProperty(() => this.IsCancelled);
            _isRunning = this.CreateProperty(() => this.IsRunning);
            _isEnabled = this.CreateProperty(() => this.IsEnabled);
            _question = this.CreateProperty(() => this.Question);
            _question.SetInitialValue(SR.AreYouSureToCancelOperation);
        }

        public IDisposable CreateContext()
        {
            var snapshot = new ProgressCancellation();
            snapshot.ImportFrom(this);
            // Disposing restores the captured state, including the earlier token source.
            return new DisposabeAction(() => ImportFrom(snapshot));
        }

        public void ImportFrom(ProgressCancellation source)
        {
            _isAllowed.Value = source.IsAllowed;
            _isCancelled.Value = source.IsCancelled;
            _isRunning.Value = source.IsRunning;
            // The source is shared with the snapshot instead of copied, so a cancel in either one
            // cancels both; a fresh source is used when it is cancelled but the imported state is not.
            _cancellationTokenSource = source.IsCancelled || !source._cancellationTokenSource.IsCancellationRequested
                ? source._cancellationTokenSource
                : new CancellationTokenSource();
            // The enabled state is recomputed once all three inputs it depends on are set.
            ValidateEnabledState();

            this.Question = source.Question;

            base.ImportFrom(source);
        }

        /// <summary>
        /// The cancellation token that is used for checking if a cancellation has been requested concurrently
        /// (since the cancellation process will normally prevent the process from receiving actual thread interruptions).
        /// </summary>
        public CancellationToken CancellationToken
        {
            get { return _cancellationTokenSource.Token; }
        }

        /// <summary>
        /// Indicates whether a cancellation is allowed for the believed process.
        /// </summary>
        public bool IsAllowed
        {
            get { return _isAllowed.Value; }
            set
            {
                _isAllowed.Value = value;
                ValidateEnabledState();
            }
        }

        /// <summary>
        /// Indicates whether a cancellation has been requested.
        /// </summary>
        public bool IsCancelled
        {
            get { return _isCancelled.Value; }
            set
            {
                _isCancelled.Value = value;
                // Setting false does not reset the token; once the source is cancelled it stays
                // cancelled.
                if (value) _cancellationTokenSource.Cancel();
                ValidateEnabledState();
            }
        }

        /// <summary>
        /// Indicates whether it is allowed to cancel the believed process at present.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled.Value; }
        }

        /// <summary>
        /// Indicates whether a cancellation can be requested at present.
        /// </summary>
        public bool IsRunning
        {
            get { return _isRunning.Value; }
            set
            {
                _isRunning.Value = value;
                ValidateEnabledState();
            }
        }

        public object Lock
        {
            get { return _lock; }
        }

        /// <summary>
        /// Gets the question to present to an end user to determine whether he really wants to cancel the process.
        /// </summary>
        public string Question
        {
            get { return _question.Value; }
            set { _question.Value = value; }
        }

        public void Request()
        {
            // This only raises the event; it never sets IsCancelled itself.
            if (CancelRequested != null) CancelRequested(this, EventArgs.Empty);
        }

        /// <summary>
        /// Validates whether the enabled state has changed.
        /// </summary>
        private void ValidateEnabledState()
        {
            // Cancelling is enabled only while it is allowed, running and not yet cancelled.
            _isEnabled.Value = IsAllowed && IsRunning && !IsCancelled;
        }
    }
}
