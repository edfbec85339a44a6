using System;

namespace Jalrator.Profit.Office.Analysis
{
	public partial class ThisAddIn
	{
		#region Fields
		private ManagedExcelApp _managedExcel;
		private Commands _commands;
		#endregion

		#region Properties

		internal ManagedExcelApp ManagedExcel
		{
			get
			{
				return _managedExcel;
			}
		}

		internal Commands Commands
		{
			get
			{
				return _commands;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The commands and the ribbon are bound before the workbook that was open when the add-in
		/// loaded is handled, so its state reaches the ribbon.
		/// </summary>
		private void ThisAddIn_Startup(object sender, EventArgs e)
		{
			_managedExcel = ManagedExcelApp.Create(Application);
			_commands = new Commands(_managedExcel);
			Globals.Ribbons.MainRibbon.Initialize(_commands);
			_commands.UpdateWorkbookDependencies();
			_managedExcel.ManagedWorkbooks.ValidateInitialWorkbook();
		}

		private void ThisAddIn_Shutdown(object sender, EventArgs e)
		{
			Disposer.Dispose(ref _commands);
			Disposer.Dispose(ref _managedExcel);
		}

		private void InternalStartup()
		{
			this.Startup += new EventHandler(ThisAddIn_Startup);
			this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
		}

		#endregion
	}
}
