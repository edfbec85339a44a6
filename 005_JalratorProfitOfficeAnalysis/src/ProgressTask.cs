namespace Jalrator.Profit.Office.Analysis
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Holds progress information about a single process.
    /// </summary>
    class ProgressTask : ViewModelBase
    {
        ViewModelProperty<string> _title;
        ProgressText _info;
        ProgressCancellation _cancellation;
        Progress _primary, _secondary;

        public event EventHandler ProgressChanged;

        public ProgressTask()
        {
            _title = CreateProperty(() => this.Title);
            // The handler is attached before the initial value is set, so the default title raises
            // a change as well.
            _title.OnValueChanged += Title_OnValueChanged;
            _title.SetInitialValue(SR.ApplicationTitle);
            _info = new ProgressText(SR.Moment);
            _info.PropertyChanged += Item_PropertyChanged;
            _cancellation = new ProgressCancellation();
            _cancellation.PropertyChanged += Item_PropertyChanged;
            _primary = new Progress(true);
            _primary.ProgressChanged += Item_ProgressChanged;
            _secondary = new Progress(false);
            _secondary.ProgressChanged += Item_ProgressChanged;
        }

        public IDisposable CreateContext()
        {
            var snapshot = new ProgressTask();
            snapshot.ImportFrom(this);
            // Disposing the context restores the title, text, cancellation and both progress
            // states.
            return new DisposabeAction(() => ImportFrom(snapshot));
        }

        public void ImportFrom(ProgressTask source)
        {
            this.Title = source.Title;
            // Child items are updated in place, so existing handlers and bindings stay attached.
            _info.ImportFrom(source.Info);
            _cancellation.ImportFrom(source.Cancellation);
            _primary.ImportFrom(source.Primary);
            _secondary.ImportFrom(source.Secondary);
        }

        /// <summary>
        /// Gets the progress cancellation information.
        /// </summary>
        public ProgressCancellation Cancellation
        {
            get { return _cancellation; }
        }

        /// <summary>
        /// Gets the informative statement about this progress task.
        /// </summary>
        public ProgressText Info
        {
            get { return _info; }
        }

        /// <summary>
        /// Gets whether a cancellation has been requested by the end user.
        /// </summary>
        public bool IsCancelled
        {
            get { return _cancellation.IsCancelled; }
        }

        /// <summary>
        /// Gets the main progress bar that should be updated to represent the current progress of a process.
        /// </summary>
        public Progress Primary
        {
            get { return _primary; }
        }

        /// <summary>
        /// Gets the optional secondary progress bar that can also be updated to represent the current progress of a process.
        /// </summary>
        public Progress Secondary
        {
            get { return _secondary; }
        }

        /// <summary>
        /// Gets or sets the title of this progress window.
        /// </summary>
        public string Title
        {
            get { return _title.Value; }
            set { _title.Value = value; }
        }

        void Item_ProgressChanged(object sender, EventArgs e)
        {
            OnProgressChanged();
        }

        void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnProgressChanged();
        }

        void Title_OnValueChanged(object sender, EventArgs e)
        {
            OnProgressChanged();
        }

        void OnProgressChanged()
        {
            // Handlers run synchronously on the caller's thread.
            if (ProgressChanged != null) ProgressChanged(this, EventArgs.Empty);

            // Never call Application.DoEvents here, since this may occur during window OnLoaded events
            // and other methods in the call stack that what to have exclusive control.
        }
    }
}
