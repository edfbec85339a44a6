using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// Remembers a non-normal cursor at creation and puts it back on dispose; a normal cursor is
	/// left alone.
	/// </summary>
	internal class WordTask : DisposableTracker
	{
		WdCursorType? _restoreCursor;

		public WordTask()
		{
			var currentType = Globals.ThisAddIn.Application.System.Cursor;
			if (currentType != WdCursorType.wdCursorNormal)
			{
				_restoreCursor = currentType;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _restoreCursor != null)
			{
				Globals.ThisAddIn.Application.System.Cursor = _restoreCursor.Value;
				_restoreCursor = null;
			}

			base.Dispose(disposing);
		}
	}
}
