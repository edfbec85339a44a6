/*
 * Four save routines each write the active item to a temporary file with item.Save, upload that
 * file, and then hand the uploaded file id to the server or to the browser. UpdateInProfitCommand
 * picks one of them from the item's document settings and passes in a shared OSCClient. Progress
 * is reported as 26, 51 and 76 between steps, and the caller finishes with 100. Failures in the
 * upload, server or browser steps are rethrown as ApplicationException, with a localized message
 * and the original exception as the inner one. Routines that take ask return quietly, before
 * saving, when the user declines.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Client.Insite;

namespace Jalrator.Profit.Office.Addin.Client;

public static class ProfitSaveFunctions
{
	/// <summary>
	/// Uploads the saved item and then tells the server to update and save the fiscal report
	/// without closing it.
	/// </summary>
	public static void SaveFiscalReport(IProgress<int> progress, bool ask, OSCClient client, EnvironmentSetting settings, IManagedItem item)
	{
		if (ask && !MessageBoxHelper.ConfirmOkCancel(SR.FiscalSaveQuestion, defaultIsOk: false))
		{
			return;
		}
		string tempFile = ExceptionHandler.HandleResult(() => item.Save());
		progress.Report(26);
		// The file's base name becomes the fiscal report GUID sent to UpdateFiscalReport, so the
		// name item.Save produces matters here.
		string fiscalReportGuid = Path.GetFileNameWithoutExtension(tempFile);
		string fileId;
		try
		{
			// This always uses the chunked uploader, with finishFileUpload false, and skips the
			// size-based choice in ProfitFileService.UploadFile.
			fileId = ChunkedFileUploader.UploadFile(tempFile, settings, finishFileUpload: false, item.DocumentSettings.DocumentToken);
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.FileUploadFailed, innerException);
		}
		finally
		{
			// Runs on success and on failure, so the temporary directory is removed either way;
			// TryDeleteDir returns false instead of throwing.
			FileUtil.TryDeleteDir(tempFile);
		}
		progress.Report(51);
		try
		{
			client.UpdateFiscalReport(fileId, fiscalReportGuid, item.DocumentSettings.DocumentToken, close: false, save: true);
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.FiscalSaveFailed, innerException);
		}
		progress.Report(76);
	}

	/// <summary>
	/// Uploads the saved file and sends it to SendSubject together with the item's Profit fields,
	/// serialized as XML.
	/// </summary>
	public static void SaveItem(IProgress<int> progress, bool ask, OSCClient client, EnvironmentSetting settings, IManagedItem item)
	{
		if (ask && !MessageBoxHelper.ConfirmOkCancel(SR.DocumentSaveQuestion, defaultIsOk: false))
		{
			return;
		}
		string tempFile = ExceptionHandler.HandleResult(() => item.Save());
		progress.Report(26);
		// Builds a root element with one child per field, named by the field's Id and holding its
		// Value. An Id that is not a valid XML name makes XElement throw here, before any upload.
		XDocument xDocument = new XDocument(new XElement("root", from x in item.DocumentSettings.GetProfitFields().ToArray()
			select new XElement(x.Id, x.Value)));
		string fileId;
		try
		{
			// ProfitFileService.UploadFile picks a single or chunked upload by file size and
			// deletes the temporary directory afterwards.
			fileId = ProfitFileService.UploadFile(tempFile, settings, item.DocumentSettings.DocumentToken);
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.FileUploadFailed, innerException);
		}
		progress.Report(51);
		try
		{
			// Path.GetFileName only parses the string, so it still works after the temporary file
			// has been deleted.
			client.SendSubject(fileId, Path.GetFileName(tempFile), item.DocumentSettings.SubjectTypeId, xDocument.ToString(), item.DocumentSettings.DocumentToken);
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.UpdateSubjectFailed, innerException);
		}
		progress.Report(76);
	}

	/// <summary>
	/// There is no confirmation step. The dossier type is looked up first, so an unknown subject
	/// type fails before anything is saved or uploaded.
	/// </summary>
	public static void SaveNewFiscalDocument(IProgress<int> progress, OSCClient client, EnvironmentSetting settings, IManagedItem item)
	{
		DossierType dossierType = FindDossierType(item.DocumentSettings.SubjectTypeId.ToString(), item.DocumentSettings.EnvironmentId);
		if (dossierType == null)
		{
			throw new ApplicationException(SR.SubjectIdNotFound);
		}
		// The user token is preferred; the document token is used only when the user token is null
		// or empty.
		string pccToken = (string.IsNullOrEmpty(settings.UserToken) ? item.DocumentSettings.DocumentToken : settings.UserToken);
		string tempFile = ExceptionHandler.HandleResult(() => item.Save());
		progress.Report(26);
		string fileId;
		try
		{
			fileId = ProfitFileService.UploadFile(tempFile, settings, pccToken);
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.FileUploadFailed, innerException);
		}
		progress.Report(51);
		ProfitField[] profitFields = item.DocumentSettings.GetProfitFields().ToArray();
		// The fields from ProfitField.Build go first, then the item's own fields, and then the
		// uploaded file id is added. Build's last argument is true when any field has the Id "Ds".
		byte[] valuesXmlBytes = XmlUtil.GetValuesXmlBytes(ProfitField.AddFileId(ProfitField.Build(Path.GetFileNameWithoutExtension(tempFile), "", "", "", profitFields.Where((ProfitField p) => p.Id == "Ds").Count() > 0).Concat(profitFields), fileId));
		string temporaryFileId;
		try
		{
			// The id returned for the uploaded values file is what goes into the browser URL
			// below.
			temporaryFileId = client.UploadFile(valuesXmlBytes, "subject.pccxml", pccToken);
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.FileUploadFailed, innerException);
		}
		progress.Report(76);
		try
		{
			Browser.Open(Browser.BuildUrl(dossierType, temporaryFileId));
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.OpenBrowserFailed, innerException);
		}
	}

	/// <summary>
	/// Replaces the attachment of an existing subject. item.Save is called directly here, without
	/// ExceptionHandler.HandleResult.
	/// </summary>
	public static void SaveNewSubject(IProgress<int> progress, bool ask, OSCClient client, EnvironmentSetting settings, IManagedItem item)
	{
		if (ask && !MessageBoxHelper.ConfirmOkCancel(SR.SaveInProfit, defaultIsOk: false))
		{
			return;
		}
		progress.Report(26);
		string tempFile = item.Save();
		string fileId;
		try
		{
			fileId = ProfitFileService.UploadFile(tempFile, settings, item.DocumentSettings.DocumentToken);
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.FileUploadFailed, innerException);
		}
		progress.Report(51);
		try
		{
			// Both the old and the new file id are sent. The local FileId is updated only after
			// the server call returns, so a failed call leaves the old id in place.
			client.UpdateSubjectAttachment((int)item.DocumentSettings.SubjectId, item.DocumentSettings.FileId, fileId, item.DocumentSettings.DocumentToken);
			item.DocumentSettings.FileId = fileId;
		}
		catch (Exception innerException)
		{
			throw new ApplicationException(SR.UpdateSubjectFailed, innerException);
		}
		progress.Report(76);
	}

	private static DossierType FindDossierType(string id, string environmentId)
	{
		return new DossierTypeCollection(environmentId).Get(id);
	}
}
