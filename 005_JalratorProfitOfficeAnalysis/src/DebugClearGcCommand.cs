/*
 * Debug command that forces a full garbage collection; it is enabled only while Excel is ready and
 * the managed Excel wrapper exists.
 */
using System;

namespace Jalrator.Profit.Office.Analysis
{
	internal class DebugClearGcCommand: AppCommandExcel
	{
		#region Public Methods

		public override bool IsEnabled(object item)
		{
			return base.IsEnabled(item) && ManagedExcel != null;
		}

		protected override bool OnExecute(object item)
		{
			if (!IsEnabled(item))
			{
				return false;
			}

			// The second Collect, after finalizers have run, reclaims objects that those
			// finalizers released.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();

			return true;
		}

		#endregion
	}
}
