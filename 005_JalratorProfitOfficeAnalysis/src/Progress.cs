/*
 * Progress state made of a bar and a text line; any property change on either part, or on the
 * object itself, is raised as one ProgressChanged event. CreateContext copies the current state
 * into a new Progress and returns a disposable that copies it back. Changes made inside a using
 * block over that context are therefore undone when the block ends.
 */
using System;
using System.ComponentModel;

namespace Jalrator.Profit.Office.Analysis
{
	internal class Progress: OptionalProgressItem
	{
		#region Events

		public event EventHandler
			ProgressChanged;

		#endregion

		#region Fields

		private ProgressBar _bar;
		private ProgressText _info;

		#endregion

		#region Constructors

		public Progress()
			: this(true)
		{
		}

		public Progress(bool isPrimary)
			: base(isPrimary)
		{
			// isPrimary goes both to the base item and to the bar.
			_bar = new ProgressBar(isPrimary);
			_info = new ProgressText(SR.Initializing);

			_bar.PropertyChanged += ProgressViewModel_PropertyChanged;
			_info.PropertyChanged += ProgressViewModel_PropertyChanged;

			PropertyChanged += ProgressViewModel_PropertyChanged;
		}

		#endregion

		#region Public Methods

		public IDisposable CreateContext()
		{
			Progress snapshot = new Progress();

			snapshot.ImportFrom(this);

			return new DisposabeAction(() => ImportFrom(snapshot));
		}

		/// <summary>
		/// Copies the bar, then the text, then the base state. Each copy can raise ProgressChanged
		/// through the attached handlers.
		/// </summary>
		public void ImportFrom(Progress source)
		{
			_bar.ImportFrom(source.Bar);
			_info.ImportFrom(source.Info);

			base.ImportFrom(source);
		}

		#endregion

		#region Properties

		public ProgressBar Bar
		{
			get
			{
				return _bar;
			}
		}

		public ProgressText Info
		{
			get
			{
				return _info;
			}
		}

		#endregion

		#region Private Methods

		private void ProgressViewModel_PropertyChanged(
			object sender, PropertyChangedEventArgs e)
		{
			OnProgressChanged();
		}

		private void OnProgressChanged()
		{
			if (ProgressChanged != null)
			{
				ProgressChanged(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
