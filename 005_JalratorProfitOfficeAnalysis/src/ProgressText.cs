/*
 * Observable progress text with a line count that reserves vertical space. Setting LineCount
 * clamps it to 1..100 and rebuilds LineCountPlaceholderText, a string with one newline fewer than
 * the count. Clone, CreateContext and ImportFrom copy only Text and LineCount, and the placeholder
 * follows from the setter.
 */
using System;

namespace Jalrator.Profit.Office.Analysis
{
	internal class ProgressText: OptionalProgressItem
	{
		#region Fields

		private ViewModelProperty<string> _lineCountPlaceholderText;
		private ViewModelProperty<string> _text;
		private ViewModelProperty<int> _lineCount;

		#endregion

		#region Constructors

		public ProgressText(string initialText = null)
		{
			_text = CreateProperty(() => Text);
			_text.SetInitialValue(initialText);

			_lineCountPlaceholderText = CreateProperty(() => LineCountPlaceholderText);

			_lineCount = CreateProperty(() => LineCount);
			// The LineCount setter is not used here, so no placeholder is computed for the
			// starting count of 1.
			_lineCount.SetInitialValue(1);
		}

		#endregion

		#region Public Methods

		public ProgressText Clone()
		{
			ProgressText clone = new ProgressText();

			clone.ImportFrom(this);

			return clone;
		}

		/// <summary>
		/// Snapshot into a new instance; disposing the returned object restores Text and LineCount
		/// from that snapshot.
		/// </summary>
		public IDisposable CreateContext()
		{
			ProgressText snapshot = new ProgressText();

			snapshot.ImportFrom(this);

			return new DisposabeAction(() => ImportFrom(snapshot));
		}

		public void ImportFrom(ProgressText source)
		{
			Text = source.Text;
			LineCount = source.LineCount;

			base.ImportFrom(source);
		}

		#endregion

		#region Properties

		public int LineCount
		{
			get
			{
				return _lineCount.Value;
			}

			set
			{
				// Example: 0 or -5 becomes 1, 250 becomes 100, and 7 stays 7.
				int lines = Math.Max(Math.Min(value, 100), 1);

				// The placeholder is rebuilt only when the clamped count changes, so setting 150
				// while the count is already 100 does nothing.
				if (_lineCount.Value != lines)
				{
					_lineCount.Value = lines;
					SetLineCountPlaceholderText();
				}
			}
		}

		public string LineCountPlaceholderText
		{
			get
			{
				return _lineCountPlaceholderText.Value;
			}

			private set
			{
				_lineCountPlaceholderText.Value = value;
			}
		}

		public string Text
		{
			get
			{
				return _text.Value;
			}

			set
			{
				_text.Value = value;
			}
		}

		#endregion

		#region Private Methods

		private void SetLineCountPlaceholderText()
		{
			int lines = LineCount;
			if (lines > 1)
			{
				// Example: 3 lines give two newline characters, which span three text lines.
				LineCountPlaceholderText = new string('\n', lines - 1);
			}
			else
			{
				// A single line needs no placeholder.
				LineCountPlaceholderText = null;
			}
		}

		#endregion
	}
}
