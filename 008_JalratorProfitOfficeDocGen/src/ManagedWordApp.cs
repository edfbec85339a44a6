using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.DocGen.Client;
using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen
{
	/// <summary>
	/// The Word application as the add-in sees it: it follows Word's document events, makes a
	/// ManagedDocument of every document opened with startup info and knows which one is active.
	/// </summary>
	internal class ManagedWordApp : DisposableTracker
	{
		#region Fields

		private Application _nativeApp;
		private C<Documents> _nativeDocuments;
		private List<ManagedDocument> _managedDocuments = new List<ManagedDocument>();
		private ManagedDocument _activeManagedDocument;

		#endregion

		#region Constructors and Destructors

		public ManagedWordApp( Application nativeApp )
		{
			_nativeApp = nativeApp;
			_nativeDocuments = nativeApp.Documents.Wrap();

			ConnectEvents( true );
		}

		/// <summary>
		/// Documents still open are disposed too, which releases their edit locks.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				ConnectEvents( false );

				_activeManagedDocument = null;
				Disposer.DisposeEnumerable( ref _managedDocuments );
				Disposer.Dispose( ref _nativeDocuments );
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Events

		public event EventHandler ActiveManagedDocumentChanged;

		#endregion

		#region Properties

		public ManagedDocument ActiveManagedDocument
		{
			get { return _activeManagedDocument; }
			private set
			{
				if ( _activeManagedDocument != value )
				{
					_activeManagedDocument = value;
					ActiveManagedDocumentChanged?.Invoke( this, EventArgs.Empty );
				}
			}
		}

		public Application NativeApp
		{
			get { return _nativeApp; }
		}

		public C<Documents> NativeDocuments
		{
			get { return _nativeDocuments; }
		}

		/// <summary>
		/// Word's major version, e.g. 16 for "16.0".
		/// </summary>
		public int Version
		{
			get { return (int)double.Parse( _nativeApp.Version, CultureInfo.InvariantCulture ); }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Groups the changes made until the context is disposed into one undo step. Inside an
		/// open context a new one adds nothing, so contexts nest.
		/// </summary>
		public IDisposable CreateUndoContext( string description )
		{
			var undoRecord = _nativeApp.UndoRecord.Wrap();
			if ( undoRecord.Com.IsRecordingCustomRecord )
			{
				undoRecord.Dispose();
				return new UndoContext( null );
			}

			undoRecord.Com.StartCustomRecord( description ?? SR.UndoDescriptionGeneral );
			return new UndoContext( undoRecord );
		}

		public EnvironmentSetting GetEnvironmentSettings( string environmentId )
		{
			return PccHelper.GetEnvironmentSettings( environmentId );
		}

		/// <summary>
		/// Picks up the documents that were open before the add-in started.
		/// </summary>
		public void Initialize()
		{
			foreach ( Document nativeDocument in _nativeDocuments.Com )
			{
				OnDocumentOpen( nativeDocument );
			}

			using ( var activeDocument = C.Wrap( _nativeApp.ActiveDocument ) )
			{
				ActiveManagedDocument = GetManagedDocumentOrNull( activeDocument.Com );
			}
		}

		#endregion

		#region Event Handling

		private void NativeApp_DocumentBeforeClose( Document nativeDocument, ref bool cancel )
		{
			var managedDocument = GetManagedDocumentOrNull( nativeDocument );
			if ( managedDocument == null )
			{
				return;
			}

			bool setCancel = false;
			if ( ExceptionHandler.Handle( () => managedDocument.OnBeforeClose( ref setCancel ) ) && setCancel )
			{
				cancel = true;
				return;
			}

			_managedDocuments.Remove( managedDocument );
			if ( _activeManagedDocument == managedDocument )
			{
				ActiveManagedDocument = null;
			}

			managedDocument.Dispose();
		}

		private void NativeApp_DocumentOpen( Document nativeDocument )
		{
			OnDocumentOpen( nativeDocument );
		}

		private void NativeApp_WindowActivate( Document nativeDocument, Window window )
		{
			ActiveManagedDocument = GetManagedDocumentOrNull( nativeDocument );
		}

		private void NativeApp_WindowDeactivate( Document nativeDocument, Window window )
		{
			ActiveManagedDocument = null;
		}

		#endregion

		#region Private Methods

		private void ConnectEvents( bool connect )
		{
			if ( connect )
			{
				_nativeApp.DocumentOpen += NativeApp_DocumentOpen;
				_nativeApp.DocumentBeforeClose += NativeApp_DocumentBeforeClose;
				_nativeApp.WindowActivate += NativeApp_WindowActivate;
				_nativeApp.WindowDeactivate += NativeApp_WindowDeactivate;
			}
			else
			{
				_nativeApp.DocumentOpen -= NativeApp_DocumentOpen;
				_nativeApp.DocumentBeforeClose -= NativeApp_DocumentBeforeClose;
				_nativeApp.WindowActivate -= NativeApp_WindowActivate;
				_nativeApp.WindowDeactivate -= NativeApp_WindowDeactivate;
			}
		}

		private ManagedDocument GetManagedDocumentOrNull( Document nativeDocument )
		{
			return nativeDocument == null ? null : _managedDocuments.FirstOrDefault( i => i.NativeDocument.Com == nativeDocument );
		}

		/// <summary>
		/// Documents without startup info, such as previews, are left alone.
		/// </summary>
		private void OnDocumentOpen( Document nativeDocument )
		{
			ExceptionHandler.Handle( () =>
			{
				using ( var document = nativeDocument.Wrap() )
				{
					var startupInfo = ReadStartupInfo( document );
					if ( startupInfo == null )
					{
						return;
					}

					if ( !PccHelper.HasEnvironmentSettings( startupInfo.EnvironmentId ) )
					{
						throw new ApplicationException( SR.PCCEnvironmentNotFound( startupInfo.EnvironmentId ) );
					}

					_managedDocuments.Add( ManagedDocument.Create( this, document, startupInfo ) );
				}
			} );
		}

		/// <summary>
		/// The startup file beside the document comes first; otherwise the document property is
		/// read and removed, so a later save does not carry it along.
		/// </summary>
		private static DocumentStartupInfo ReadStartupInfo( C<Document> document )
		{
			var startupFilePath = DocumentStartupInfo.GetStartupFilePath( document.Com.FullName );
			if ( File.Exists( startupFilePath ) )
			{
				return DocumentStartupInfo.Load( startupFilePath );
			}

			using ( var properties = new OfficeDocumentPropertiesVsto( document.Com.CustomDocumentProperties ) )
			{
				var startupInfoBase64 = properties[OfficeConstants.PropertyNameDocumentInfo];
				if ( string.IsNullOrEmpty( startupInfoBase64 ) )
				{
					return null;
				}

				properties.RemoveProperty( OfficeConstants.PropertyNameDocumentInfo );
				return DocumentStartupInfo.Import( Convert.FromBase64String( startupInfoBase64 ) );
			}
		}

		#endregion

		private class UndoContext : IDisposable
		{
			private C<UndoRecord> _undoRecord;

			public UndoContext( C<UndoRecord> undoRecord )
			{
				_undoRecord = undoRecord;
			}

			public void Dispose()
			{
				if ( _undoRecord != null )
				{
					_undoRecord.Com.EndCustomRecord();
					Disposer.Dispose( ref _undoRecord );
				}
			}
		}
	}
}
