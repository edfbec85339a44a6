namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Validates and refreshes the active data sheet; with recreate set its field columns are
	/// rebuilt first (Generate).
	/// </summary>
	internal class UpdateCurrentSheetCommand: AppCommandExcel
	{
		#region Fields

		private bool _recreate;

		#endregion

		#region Constructors

		public UpdateCurrentSheetCommand(bool recreate)
		{
			_recreate = recreate;
		}

		#endregion

		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return base.IsEnabled(item) && IsManagedDataSheetActive;
		}

		protected override bool OnExecute(object item)
		{
			ManagedDataSheet dataSheet = ActiveManagedDataSheet;
			if (dataSheet == null)
			{
				return false;
			}

			OnBeforeExecute();

			using (ExcelTask.Create())
			{
				ThrowOnError(ManagedExcel.ExecuteProgressTask(i => DataSheetUpdater.Update(i, dataSheet, _recreate)));
			}

			return true;
		}

		#endregion
	}
}
