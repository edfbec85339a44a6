/*
 * Keeps the ribbon's visible and enabled state in line with the active managed document. The
 * constructor stores the ManagedWordApp in a static field, and the static bindings, commands and
 * properties all read that field. It also subscribes to ActiveManagedDocumentChanged, so every
 * change re-checks all bindings and commands through Validate. The static members therefore expect
 * an instance to have been constructed first.
 */
using System;
using System.Linq;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.DocGen.Data;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.DocGen
{
	internal class Commands : DisposableTracker
	{
		#region Fields

		private static ManagedWordApp _wordApp;

		/// <summary>
		/// Each binding runs its lambda only when ValidateEnabled is called, so the result follows
		/// whichever document is active at that moment.
		/// </summary>
		public static readonly EnabledBinding DocumentTabBinding = EnabledBinding.Create( () => IsManagedDocumentActive );
		public static readonly EnabledBinding InsertSubDocumentBinding = EnabledBinding.Create( () => CanInsertSubDocument );

		public static readonly SaveInProfitCommand SaveInProfit = new SaveInProfitCommand();
		public static readonly InsertFieldCommand InsertField = new InsertFieldCommand();
		public static readonly InsertSubDocumentCommand InsertSubDocument = new InsertSubDocumentCommand();
		public static readonly ToggleShowDataCommand ToggleShowData = new ToggleShowDataCommand();
		public static readonly GeneratePreviewCommand GeneratePreview = new GeneratePreviewCommand();
		public static readonly UpdateDocumentCommand UpdateDocument = new UpdateDocumentCommand();

		#endregion

		#region Constructors and Destructors

		public Commands( ManagedWordApp wordApp )
		{
			_wordApp = wordApp;

			ConnectEvents( true );
		}

		protected override void Dispose( bool disposing )
		{
			// Unsubscribes before the field is cleared, because ConnectEvents returns early once
			// _wordApp is null and the handler would then stay attached.
			ConnectEvents( false );

			_wordApp = null;
			base.Dispose( disposing );
		}

		#endregion

		#region Methods

		public static bool CanInsertSubDocument
		{
			get
			{
				var activeDoc = _wordApp.ActiveManagedDocument;
				// True only for an active managed document whose definition has at least one
				// descendent data source, the same sources MainRibbon lists in the subdocument
				// menu.
				return activeDoc != null && activeDoc.Definition.DescendentDataSources.Any();
			}
		}

		#endregion

		#region Properties

		public static ManagedWordApp WordApp
		{
			get { return _wordApp; }
		}

		#endregion 

		#region Event Handling

		void WordApp_ActiveManagedDocumentChanged( object sender, EventArgs e )
		{
			Validate();
		}

		#endregion

		#region Private Methods

		private void ConnectEvents( bool connect )
		{
			if ( _wordApp == null )
			{
				return;
			}

			if ( connect )
			{
				_wordApp.ActiveManagedDocumentChanged += WordApp_ActiveManagedDocumentChanged;
			}
			else
			{
				_wordApp.ActiveManagedDocumentChanged -= WordApp_ActiveManagedDocumentChanged;
			}
		}

		/// <summary>
		/// Re-evaluates both bindings and all six commands after the active document changes.
		/// </summary>
		private void Validate()
		{
			DocumentTabBinding.ValidateEnabled();
			InsertSubDocumentBinding.ValidateEnabled();

			SaveInProfit.ValidateEnabled();
			InsertField.ValidateEnabled();
			InsertSubDocument.ValidateEnabled();
			UpdateDocument.ValidateEnabled();
			GeneratePreview.ValidateEnabled();
			ToggleShowData.ValidateEnabled();
		}

		private static bool IsManagedDocumentActive
		{
			get
			{
				return _wordApp.ActiveManagedDocument != null;
			}
		}

		#endregion Private Methods
	}
}
