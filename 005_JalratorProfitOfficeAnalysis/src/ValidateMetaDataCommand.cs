namespace Jalrator.Profit.Office.Analysis
{
	/// <summary>
	/// Checks the active workbook's structure against the server's metadata without reading
	/// data.
	/// </summary>
	internal class ValidateMetaDataCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return base.IsEnabled(item) && IsManagedWorkbookActive;
		}

		protected override bool OnExecute(object item)
		{
			ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;
			if (managedWorkbook == null)
			{
				return false;
			}

			OnBeforeExecute();

			using (ExcelTask.Create())
			{
				ThrowOnError(ManagedExcel.ExecuteProgressTask(i => AnalysisMetaDataValidator.ValidateRemote(i, managedWorkbook)));
			}

			return true;
		}

		#endregion
	}
}
