/*
 * Wraps one open Word document that is tied to a document definition kept by the Profit service,
 * and handles its edit lock, validation and upload. Create moves the file to a writable local
 * folder if needed, then fetches and deserializes the definition through a DocGenClient. It checks
 * the lock and authorization and runs a first validation. TrySave refreshes the definition,
 * validates the content and uploads the file bytes, while OnBeforeClose asks the user whether to
 * save pending changes. A failed lock check marks the document read-only, which turns off
 * NeedsSaving and skips the lock release on dispose.
 */
using System;
using System.IO;
using System.Linq;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.DocGen.Client;
using Jalrator.Profit.Office.DocGen.Data;
using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen
{
	internal class ManagedDocument : DisposableTracker
	{
		#region Fields

		private C<Document> _nativeDocument;
		private ManagedWordApp _wordApp;
		private DocDefinition _definition;
		private DocumentStartupInfo _startupInfo;
		private DocGenClient _client;

		private bool _isReadOnly;

		private const string _tempFileExtension = ".adc_tmp";
		private const string _docxExtension = ".docx";

		private bool _needsSaving;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Private, because instances come from Create; the native document is wrapped through
		/// WrapAsOwner, and that wrapper is disposed in Dispose.
		/// </summary>
		private ManagedDocument( ManagedWordApp wordApp, C<Document> document, DocDefinition definition, DocumentStartupInfo startupInfo, DocGenClient client )
		{
			_wordApp = wordApp;
			_nativeDocument = document.WrapAsOwner();
			_definition = definition;
			_startupInfo = startupInfo;
			_client = client;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				Disposer.Dispose( ref _nativeDocument );

				// Read-only documents skip the release, and a failed release is logged instead of
				// thrown, so disposal still completes.
				if ( !_isReadOnly )
				{
					try
					{
						ReleaseEditLock();
					}
					catch ( Exception ex )
					{
						ExceptionHandlerEventLog.Handle( ex );
					}
				}

				_client = null;
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Public and Internal Methods

		public static ManagedDocument Create( ManagedWordApp wordApp, C<Document> document, DocumentStartupInfo info )
		{
			ValidateLocalDocumentLocation( document );

			var environment = wordApp.GetEnvironmentSettings( info.EnvironmentId );
			var client = new DocGenClient( info.DocumentToken, environment );
			var dataDefinition = SerializationHelper.DeserializeFromBytes<CDocDefinition>( client.GetDocumentDefinitionData( info.DocumentId ) );
			ManagedDocument managedDocument = null;

			try
			{
				var docDefinition = new DocDefinition( dataDefinition );
				managedDocument = new ManagedDocument( wordApp, document, docDefinition, info, client );
				// A false result here only marks the document read-only and shows a warning; an
				// exception during construction or the check disposes the partial object and is
				// rethrown.
				managedDocument.ValidateLockAndAuthorization();
			}
			catch
			{
				Disposer.Dispose( ref managedDocument );
				throw;
			}

			// Initialize runs after the try block, so its failures never reach the catch that
			// disposes the document.
			ExceptionHandler.Handle( () =>
			{
				managedDocument.Initialize();
			} );

			return managedDocument;
		}

		public C<Range> GetRange( int start )
		{
			var range = _nativeDocument.Com.Range( start );
			return range.Wrap();
		}

		public C<Range> GetRange( int start, int endExclusive )
		{
			var range = _nativeDocument.Com.Range( start, endExclusive );
			return range.Wrap();
		}

		public void SaveCopyAs( string filePath )
		{
			// Above version 12, IPersistFile.Save with fRemember false writes a copy while the
			// document keeps its current file. Older versions save under the new path and then
			// save back under the old one, so the document ends up on its original path.
			if ( _wordApp.Version > 12 )
			{
				try
				{
					( (System.Runtime.InteropServices.ComTypes.IPersistFile)_nativeDocument.Com ).Save( filePath, false );
				}
				catch ( Exception ex )
				{
					throw new Exception( "Failed to save to file: " + filePath, ex );
				}
			}
			else
			{
				var existingFilePath = _nativeDocument.Com.FullName;
				SaveAs( filePath );
				SaveAs( existingFilePath );
			}
		}

		public bool TrySave()
		{
			if ( !ValidateLockAndAuthorization() )
			{
				return false;
			}

			Update();

			if ( !DocumentValidator.Validate( _definition, _nativeDocument ) )
			{
				return false;
			}

			var docFilePath = _nativeDocument.Com.FullName;
			string tempFilePath = null;
			string uploadFilePath;

			// A document not in the .docx XML format is converted in place. For example,
			// C:\Docs\Offer.doc is saved as C:\Docs\Offer.docx and that file is uploaded. A file
			// named .docx that is in another format stops the save with an exception.
			if ( _nativeDocument.Com.SaveFormat != (int)WdSaveFormat.wdFormatXMLDocument )
			{
				//Temporary checks needed to prevent headers/footers and images from being removed. This happens when the doc is .doc or .dot
				//when opened in Word 2016. Does not happen in Word 2013 or Word 2019.
				if ( Path.GetExtension( docFilePath ).EqualsAnyCase( _docxExtension ) )
				{
					throw new Exception( "Extension does not match file format: " + _nativeDocument.Com.SaveFormat );
				}

				docFilePath = Path.ChangeExtension( docFilePath, _docxExtension );

				_nativeDocument.Com.SaveAs2( FileName: docFilePath, FileFormat: WdSaveFormat.wdFormatXMLDocument );
				uploadFilePath = docFilePath;
			}
			else
			{
				// Example: C:\Docs\Offer.docx is copied to C:\Docs\Offer.docx.adc_tmp, after any
				// existing file of that name is deleted, so the upload does not change the open
				// document's own file.
				tempFilePath = docFilePath + _tempFileExtension;
				if ( File.Exists( tempFilePath ) )
				{
					File.Delete( tempFilePath );
				}

				SaveCopyAs( tempFilePath );
				uploadFilePath = tempFilePath;
			}

			try
			{
				var bytes = File.ReadAllBytes( uploadFilePath );

				// A false reply from the service becomes an exception; Saved and the dirty flag
				// are reset only after a successful upload.
				if ( !_client.SaveDocument( _definition.Data.Id, bytes ) )
				{
					throw new ApplicationException( SR.DocumentNotLockedOrAuthorized );
				}

				_nativeDocument.Com.Saved = true;
				_needsSaving = false;
			}
			finally
			{
				// The temporary copy is removed whether or not the upload succeeded; a converted
				// .docx file is kept.
				if ( tempFilePath != null && File.Exists( tempFilePath ) )
				{
					File.Delete( tempFilePath );
				}
			}

			return true;
		}

		public void Update()
		{
			// Fetches the definition again so the menus show its current fields and data sources;
			// the validation result here is ignored, and TrySave checks it separately.
			var dataDefinition = SerializationHelper.DeserializeFromBytes<CDocDefinition>( _client.GetDocumentDefinitionData( _startupInfo.DocumentId ) );
			_definition = new DocDefinition( dataDefinition );
			Globals.Ribbons.MainRibbon.UpdateDynamicMenus();

			DocumentValidator.Validate( _definition, _nativeDocument );
		}

		public bool ValidateLockAndAuthorization()
		{
			if ( !_client.IsLockedAndAuthorizedDocument( _definition.Data.Id, true ) )
			{
				// Nothing in this class resets the flag, so after a failed check the document
				// stays read-only until it is disposed.
				_isReadOnly = true;

				MessageBoxHelper.ShowWarning( SR.DocumentNotLockedOrAuthorized );
				return false;
			}

			return true;
		}

		#endregion Public and Internal Methods

		#region Properties

		public DocGenClient Client
		{
			get { return _client; }
		}

		public DocDefinition Definition
		{
			get { return _definition; }
		}

		public string FullName
		{
			get
			{
				return ExceptionHandler.Ignore( () =>
				{
					return _nativeDocument.Com.FullName;
				} );
			}
		}

		public bool IsReadOnly
		{
			get { return _isReadOnly; }
		}

		public C<Document> NativeDocument
		{
			get { return _nativeDocument; }
		}

		public bool NeedsSaving
		{
			get
			{
				// The setter changes only the extra flag, and Word's own unsaved state still
				// counts; read-only documents never need saving.
				return !_isReadOnly && ( _needsSaving || !_nativeDocument.Com.Saved );
			}
			set { _needsSaving = value; }
		}

		public DocumentStartupInfo StartupInfo
		{
			get { return _startupInfo; }
		}

		public ManagedWordApp WordApp
		{
			get { return _wordApp; }
		}

		#endregion

		#region Methods

		public void OnBeforeClose( ref bool cancel )
		{
			if ( !NeedsSaving )
			{
				return;
			}

			// ConfirmYesNoCancel gives true for yes, false for no and null for cancel. Yes saves,
			// and if the save fails the close is cancelled. No closes without saving. Cancel keeps
			// the document open.
			var confirmSave = MessageBoxHelper.ConfirmYesNoCancel( SR.AskToSaveDocument( _nativeDocument.Com.Name ), true );
			if ( confirmSave == true )
			{
				if ( !TrySave() )
				{
					cancel = true;
				}
			}
			else if ( confirmSave == null )
			{
				cancel = true;
			}
		}

		private void Initialize()
		{
			//Changes the style of the paragraph to the correct one.
			DocumentValidator.Validate( _definition, _nativeDocument );
		}

		private static bool IsWritableFilePath( string filePath )
		{
			// Probes write access by creating and deleting an empty file beside the document; for
			// example, \\server\share\Offer.docx is tested with \\server\share\Offer.adc_tmp.
			var testFilePath = Path.ChangeExtension( filePath, _tempFileExtension );
			return ExceptionHandler.Try( () =>
			{
				File.WriteAllText( testFilePath, string.Empty );
				File.Delete( testFilePath );
			} );
		}

		private void ReleaseEditLock()
		{
			// No lock is released while the client is missing or while DocGen is being debugged.
			if ( _client != null && !DebugHelper.IsDebuggingDocGen )
			{
				_client.ReleaseEditLock( _definition.Data.Id );
			}
		}

		private static void SaveAs( C<Document> document, string filePath )
		{
			try
			{
				document.Com.SaveAs( FileName: filePath );
			}
			catch ( Exception ex )
			{
				throw new Exception( "Failed to save to file: " + filePath, ex );
			}
		}

		private void SaveAs( string filePath )
		{
			SaveAs( _nativeDocument, filePath );
		}

		private static void ValidateLocalDocumentLocation( C<Document> document )
		{
			//This can fail if the file is on a *read only* network drive.
			var filePath = document.Com.FullName;
			// A writable location is kept; otherwise the document is saved into a new folder under
			// the temp path, so later saves write locally.
			if ( IsWritableFilePath( filePath ) )
			{
				return;
			}

			//Make sure we have an (empty) docgen folder in the temporary files.
			var documentPath = Path.Combine( Path.GetTempPath(), "JalratorDocuments" );

			//Remove previous documents.
			ExceptionHandler.Ignore( () => { Directory.Delete( documentPath, true ); } );

			// The folder was deleted with its contents just before, with failures ignored, and is
			// recreated here in either case.
			Directory.CreateDirectory( documentPath );

			//Ensure a unique local location for the preview document.
			documentPath = Path.Combine( documentPath, Guid.NewGuid().ToString( "N" ) );
			// The GUID subfolder, 32 hex digits with no hyphens, lets the original file name be
			// kept without clashing with other documents.
			Directory.CreateDirectory( documentPath );

			var newFilePath = Path.Combine( documentPath, Path.GetFileName( filePath ) );
			SaveAs( document, newFilePath );
		}

		#endregion Methods
	}
}
