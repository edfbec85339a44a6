using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office.Addin.Client;

public class FileUtil
{
	private const string _numberPattern = "({0})";

	private const string _pccTempDir = "pcc-temp";

	internal static readonly Guid Downloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");

	[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
	private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out string pszPath);

    /// <summary>
    /// Creates the parent folder when it is missing and returns the path unchanged. A bare file
    /// name has an empty folder, and nothing is created for it.
    /// </summary>
    public static string EnsureFolder(string path)
    {
        string folder = Path.GetDirectoryName(path);

        // Check if the target exists
        if (folder.Length > 0 && !System.IO.Directory.Exists(folder))
        {
            // Create folder if not exists
            System.IO.Directory.CreateDirectory(folder);
        }

        return path;
    }

    /// <summary>
    /// Gets the default download directory for the current windows user.
    /// </summary>
    /// <returns>Local user download directory.</returns>
    public static string GetDefaultDownloadDirectory()
    {
        // shell32 is Windows only; elsewhere (Mono) the user's Downloads folder.
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads")).FullName;

        SHGetKnownFolderPath(Downloads, 0u, IntPtr.Zero, out var pszPath);
        return pszPath;
    }

    /// <summary>
    /// Gets a temp file path in random directory.
    /// </summary>
    /// <param name="fileName">Name of the temp file.</param>
    /// <returns>Temp file path.</returns>
    public static string GetTempFilePath(string fileName)
    {
        // Each call gets a new GUID folder under pcc-temp, so names cannot clash and TryDeleteDir
        // can remove the whole folder.
        string path = Path.Combine(Path.GetTempPath(), "pcc-temp", Guid.NewGuid().ToString());
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        Directory.CreateDirectory(path);
        return Path.Combine(path, fileName);
    }

    /// <summary>
    /// Gets the next available file name for the specified path.
    /// </summary>
    /// <param name="path">Path of the file.</param>
    /// <returns>Available file path.</returns>
    public static string NextAvailableFilename(string path)
    {
        if (!File.Exists(path))
        {
            return path;
        }
        // Braces are removed so that string.Format sees only the inserted {0} placeholder.
        path = path.Replace("{", "").Replace("}", "");
        if (Path.HasExtension(path))
        {
            // The counter goes before the extension, for example report.docx becomes
            // report(1).docx.
            return GetNextFilename(path.Insert(path.LastIndexOf(Path.GetExtension(path), StringComparison.Ordinal), "({0})"));
        }
        return GetNextFilename(path + "({0})");
    }

    /// <summary>
    /// Tries the delete the outer directory from the specified file name.
    /// </summary>
    /// <param name="fileName">Filename of the file.</param>
    /// <returns>True when success, otherwise false.</returns>
    public static bool TryDeleteDir(string fileName)
    {
        try
        {
            // Deletes the whole folder that contains the file, so it may be used only on
            // GetTempFilePath results.
            Directory.Delete(Path.GetDirectoryName(fileName), recursive: true);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Doubling and then a binary search find a free number in logarithmic probes. If (1) to (4)
    /// exist, probing 2, 4 and 8 finds 8 free, and the search narrows to (5).
    /// </summary>
    private static string GetNextFilename(string pattern)
    {
        string currentCheck = string.Format(pattern, 1);
        if (!File.Exists(currentCheck))
        {
            return currentCheck;
        }
        int num = 1;
        int num2;
        for (num2 = 2; File.Exists(string.Format(pattern, num2)); num2 *= 2)
        {
            num = num2;
        }
        // Loop invariant: num exists and num2 is free. This assumes the existing numbers form a
        // run with no gaps.
        while (num2 != num + 1)
        {
            int num3 = (num2 + num) / 2;
            if (File.Exists(string.Format(pattern, num3)))
            {
                num = num3;
            }
            else
            {
                num2 = num3;
            }
        }
        return string.Format(pattern, num2);
    }
}
