/*
 * Holds the Outlook app wrapper and a single shared save command in static members. The command
 * wraps the currently active mail lazily, saves it under the settings for EnvironmentId, opens the
 * save page for the returned id, then marks and disposes the wrapper.
 */
using System;
using Jalrator.Profit.Office.Addin.Client;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Client.Insite;
using System.Diagnostics.CodeAnalysis;
using Jalrator.Profit.Office.Addin.Outlook.UI;
using System.Windows.Forms;

namespace Jalrator.Profit.Office.Addin.Outlook
{
	#region Commands

	internal class OutlookAppCommands
	{
		/// <summary>
		/// Static, so each new OutlookAppCommands replaces the wrapper for every reader of
		/// ManagedApplication.
		/// </summary>
		private static ManagedOutlookApp _managedOutlookApp;

		public OutlookAppCommands(ManagedOutlookApp managedOutlookApp)
		{
			_managedOutlookApp = managedOutlookApp;
		}

		public static ManagedOutlookApp ManagedApplication
		{
			get { return _managedOutlookApp; }
		}

		public static SaveMailInProfitCommand SaveInProfitCommand = new SaveMailInProfitCommand();
	}

	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", MessageId = "AppCommand")]
	internal class SaveMailInProfitCommand : BaseAppCommand
	{
		private ManagedMailItem _managedMailItem;
		public ManagedMailItem ManagedMailItem
		{
			get
			{
				// Created on first access from whatever mail is active at that moment; resetting
				// to null makes the next run pick up the then-active mail.
				if (_managedMailItem == null)
				{
					_managedMailItem = new ManagedMailItem(MailFunctions.GetActiveMailitem ());
				}
				return _managedMailItem;
			}

			set
			{
				_managedMailItem = value;
			}
		}

		public string EnvironmentId
		{
			get;
			set;			
		}

		public EnvironmentSetting GetEnvironmentSettings(string environmentId)
		{
			return SettingsManager.Instance.PccSettings.GetEnvironmentSetting(environmentId);
		}

		public override void ExecuteInner(object parameter, IProgress<int> progress)
		{
			// EnvironmentId has to be set before execution, since the settings lookup uses it.
			ManagedMailItem.Settings = GetEnvironmentSettings (EnvironmentId);
			string guid = ManagedMailItem.Save();
			try
			{
				// A browser failure is wrapped and rethrown, so the mark below is skipped; the
				// cached item is still disposed and reset.
				Browser.OpenSaveEmailPage(ManagedMailItem.Settings, guid);
			}
			catch (Exception ex)
			{
				ManagedMailItem.Dispose ();
				ManagedMailItem = null;
				throw new ApplicationException (SR.OpenBrowserFailed, ex);
			}
			// Runs only after the browser opened; disposal and reset follow in both paths.
			ManagedMailItem.Mark();
			ManagedMailItem.Dispose ();
			ManagedMailItem = null;
		}
	}
	#endregion
}
