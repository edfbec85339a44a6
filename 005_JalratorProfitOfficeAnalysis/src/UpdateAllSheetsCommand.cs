namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Validates the workbook against the server's metadata and refreshes every data sheet; with
	/// recreate set the field columns of the data sheets are rebuilt first (Generate). The item
	/// may name the workbook (as on opening), otherwise the active one is used.
	/// </summary>
	internal class UpdateAllSheetsCommand: AppCommandExcel
	{
		#region Fields

		private bool _recreate;

		#endregion

		#region Constructors

		public UpdateAllSheetsCommand(bool recreate)
		{
			_recreate = recreate;
		}

		#endregion

		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return base.IsEnabled(item) && ((item as ManagedWorkbook) ?? ActiveManagedWoorkbook) != null;
		}

		protected override bool OnExecute(object item)
		{
			ManagedWorkbook managedWorkbook = (item as ManagedWorkbook) ?? ActiveManagedWoorkbook;
			if (managedWorkbook == null)
			{
				return false;
			}

			OnBeforeExecute();

			using (ExcelTask.Create())
			{
				ThrowOnError(ManagedExcel.ExecuteProgressTask(i => DataSheetUpdater.Update(i, managedWorkbook, _recreate)));
			}

			return true;
		}

		#endregion
	}
}
