/*
 * Builds a preview after the lock, authorization and validation checks pass. It saves a copy of
 * the active document next to it, sends those bytes to the backend's preview call, writes the
 * returned bytes as a new document and opens that document in Word. The wait cursor stays on
 * throughout.
 */
using System.IO;
using System.Linq;
using Jalrator.Profit.Office.Client;
using WordNative = Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen
{
	internal class GeneratePreviewCommand : WordAppCommand
	{
		const string _tempFileExtension = ".adc_tmp";

		protected override bool OnExecute(RMenuItem item)
		{
			using (new WordTask())
			{
				return ExecuteCore();
			}
		}

		bool ExecuteCore()
		{
			var managedDocument = WordApp.ActiveManagedDocument;

			// lock and authorization
			if (!managedDocument.ValidateLockAndAuthorization())
			{
				return false;
			}

			// document validation
			if(!DocumentValidator.Validate(managedDocument.Definition, managedDocument.NativeDocument))
			{
				return false;
			}

			// save temp
			var fullName   = managedDocument.NativeDocument.Com.FullName;
			var tempName   = fullName + _tempFileExtension;
			// A temp copy left over from an earlier run is removed so that SaveCopyAs writes a
			// fresh file.
			if (File.Exists(tempName))
			{
				File.Delete(tempName);
			}

			// preview name
			var directory     = Path.GetDirectoryName(fullName);
			var name          = Path.GetFileNameWithoutExtension(fullName);
			var extension     = Path.GetExtension(fullName);
			// For a document named Letter.docx, the preview becomes "Letter - " plus the suffix
			// plus ".docx", in the same folder.
			var previewName   = Path.Combine(directory, name + " - " + Jalrator.SR.PreviewSuffix + extension);
			previewName       = ValidateUniqueFilePath(previewName);

			managedDocument.SaveCopyAs(tempName);
			try
			{
				// get preview from Profit backend
				var docCodeFromFile   = File.ReadAllBytes(tempName);
				var docCodeProcessed  = managedDocument.Client.GeneratePreview(managedDocument.Definition.Data.Id, docCodeFromFile);

				// save preview as word doc
				File.WriteAllBytes(previewName, docCodeProcessed);

				// open the preview
				C.Wrap(WordApp.NativeDocuments.Com.Open(previewName)).Dispose();
			}
			finally
			{
				// delete temp        
				if (File.Exists(tempName))
				{
					File.Delete(tempName);
				}
			}

			return true;
		}

		static string ValidateUniqueFilePath(string filePath)
		{
			if (File.Exists(filePath))
			{
				// An existing preview is replaced by deleting it; if the delete fails, a unique
				// path is chosen instead.
				if (ExceptionHandler.Try(() => File.Delete(filePath)))
				{
					return filePath;
				}

				return PathHelper.GetUniqueFilePath(filePath);
			}

			return filePath;
		}
	}
}
