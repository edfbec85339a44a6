/*
 * Base for ribbon commands that act on the active Excel workbook or data sheet, reached through
 * the add-in's global managed Excel wrapper. Each active-item property reads that wrapper again on
 * every call and yields null or false, not an exception, when no wrapper, workbook or sheet is
 * present. Subclasses add their own conditions to IsEnabled, call OnBeforeExecute before changing
 * anything and may pass a progress result to ThrowOnError.
 */
using System;
using System.Xml.Serialization;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
	internal abstract class AppCommandExcel: AppCommand
	{
		#region Public Methods

		/// <summary>
		/// Enabled only while the native Excel instance reports Ready; derived commands AND their
		/// own conditions onto this result.
		/// </summary>
		public override bool IsEnabled(object item)
		{
			return Globals.ThisAddIn.ManagedExcel.NativeExcel.Ready;
		}
		#endregion

		#region Properties

		public ManagedDataSheet ActiveManagedDataSheet
		{
			get
			{
				ManagedExcelApp managedExcel = ManagedExcel;
				return managedExcel == null ? null : managedExcel.ActiveManagedDataSheet;
			}
		}

		public ManagedWorkbook ActiveManagedWoorkbook
		{
			get
			{
				ManagedExcelApp managedExcel = ManagedExcel;
				return managedExcel == null ? null : managedExcel.ActiveManagedWoorkbook;
			}
		}

		/// <summary>
		/// True only when the active workbook has startup info that marks it as both an in-memory
		/// view and distributed.
		/// </summary>
		public bool IsActiveWorkbookDistributedInMemoryView
		{
			get
			{
				ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;
				return managedWorkbook != null &&
					managedWorkbook.StartupInfo != null &&
					managedWorkbook.StartupInfo.IsInMemoryView &&
					managedWorkbook.StartupInfo.IsDistributed;
			}
		}

		public bool IsManagedDataSheetActive
		{
			get
			{
				return ActiveManagedDataSheet != null;
			}
		}

		public bool IsManagedWorkbookActive
		{
			get
			{
				return ActiveManagedWoorkbook != null;
			}
		}

		public bool IsValidatedManagedWoorkbookActive
		{
			get
			{
				ManagedWorkbook managedWorkbook = ActiveManagedWoorkbook;
				return managedWorkbook != null && managedWorkbook.IsValidated;
			}
		}

		public ManagedExcelApp ManagedExcel
		{
			get
			{
				return Globals.ThisAddIn.ManagedExcel;
			}
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Turns a failed result into an exception and keeps the original as the inner exception.
		/// An ApplicationException becomes a MessageException and anything else a plain Exception.
		/// A cancelled result without an error does not throw.
		/// </summary>
		protected void ThrowOnError(ProgressTaskResult result)
		{
			if (result.Error != null)
			{
				if (result.Error is ApplicationException)
				{
					throw new MessageException(result.Error.Message, result.Error);
				}

				throw new Exception(result.Error.Message, result.Error);
			}
		}

		/// <summary>
		/// Call this before a command modifies the workbook. If the managed Excel is locked, the
		/// command stops with a MessageException.
		/// </summary>
		protected void OnBeforeExecute()
		{
			if (ManagedExcel.IsLocked)
			{
				throw new MessageException(SR.FailDueToEditing);
			}
		}

		#endregion
	}
}
