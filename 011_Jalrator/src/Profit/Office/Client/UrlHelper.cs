/*
 * Small string helpers for joining URL parts and for checking a file's extension against the
 * blacklist from Settings.
 */
using System;
using System.Linq;
using System.IO;

namespace Jalrator.Profit.Office.Client {
  public static class UrlHelper {
    public static string CombineUrl(string url, string append) {
      if (string.IsNullOrEmpty(url))
        return append;
      if (url.EndsWith("/"))
        return url + append;
      return url + "/" + append;
    }

    public static string AddSlash(string url) {
      if (!url.EndsWith("/"))
        url += "/";
      return url;
    }

    public static bool IsBlacklistedExtension(string filename) {
      string extension = Path.GetExtension(filename);
      // Report.EXE is checked as .exe; a name without an extension is never blacklisted.
      return !string.IsNullOrEmpty(extension) && Settings.GetExtensionBlacklist().Contains(extension.ToLowerInvariant());
    }
  }
}
