namespace Jalrator.Profit.Office.Analysis
{
    using System;

    using Jalrator.Profit.Office;
    using Jalrator.Profit.Office.Client;

    /// <summary>
    /// Reads analysis data in blocks.
    /// </summary>
    abstract class MemberDataReader : DisposableTracker
    {
        long _position;
        #region public

        /// <summary>
        /// Gets the current read position.
        /// </summary>
        public long Position
        {
            get { return _position; }
            protected set { _position = value; }
        }

        /// <summary>
        /// Gets wether the meta data is valid.
        /// </summary>
        public abstract bool IsValidMetaData { get; }

        public abstract int ReadNextData(out object[,] result);
        public abstract long TotalSize { get; }

        public event EventHandler<CancelEventArgs> DataBlockRead;
        #endregion

        #region protected
        /// <summary>
        /// Returns false only when a handler explicitly set Cancelled to true; with no handlers,
        /// reading goes on.
        /// </summary>
        protected bool OnDataBlockRead()
        {
            if (DataBlockRead != null)
            {
                var cancel = new CancelEventArgs();
                DataBlockRead(this, cancel);
                // All handlers share one args object, so the last handler to set Cancelled
                // decides.
                return cancel.Cancelled != true;
            }
            return true;
            
        }
        #endregion
    }
}
