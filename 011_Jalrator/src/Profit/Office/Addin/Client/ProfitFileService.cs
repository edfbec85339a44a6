using System.IO;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Addin.Client;

/// <summary>
/// Service for uploading files to the Profit server.
/// </summary>
public class ProfitFileService
{
	/// <summary>
	/// 5242880 bytes is 5 MiB. Files up to that size go up in a single upload, and larger files go
	/// in chunks.
	/// </summary>
	private const int _minChunkSize = 5242880;

	/// <summary>
	/// Uploads the specified file.
	/// </summary>
	/// <param name="tempFile">The temp file.</param>
	/// <param name="setting">The setting.</param>
	/// <returns>Service file identifier.</returns>
	public static string UploadFile(string tempFile, EnvironmentSetting setting, string documentToken = null)
	{
		FileInfo fileInfo = new FileInfo(tempFile);
		string result = ((fileInfo.Length <= _minChunkSize) ? FileUploader.UploadFile(tempFile, setting, documentToken) : ChunkedFileUploader.UploadFile(tempFile, setting, documentToken));
		// Deletes the temp file's whole folder after the upload. If the upload throws, no cleanup
		// happens here.
		if (File.Exists(tempFile))
		{
			FileUtil.TryDeleteDir(tempFile);
		}
		return result;
	}
}
