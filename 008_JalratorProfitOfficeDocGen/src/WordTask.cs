using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// Shows the wait cursor and puts the cursor from before back on dispose; a wait cursor that
	/// is already shown is left alone.
	/// </summary>
	internal class WordTask : DisposableTracker
	{
		WdCursorType? _restoreCursor;

		public WordTask()
		{
			var currentType = Globals.ThisAddIn.Application.System.Cursor;
			if (currentType != WdCursorType.wdCursorWait)
			{
				_restoreCursor = currentType;
				Globals.ThisAddIn.Application.System.Cursor = WdCursorType.wdCursorWait;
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
