using System;
using System.IO;

namespace Jalrator.Profit.Office.Client.Common
{
    /// <summary>
    /// Builds free file names of the form "name(n).ext" next to an existing file.
    /// </summary>
    public static class FileHelper
    {
        private const string _numberPattern = "({0})";

        /// <summary>
        /// Returns path unchanged when no file exists there; otherwise the lowest free number found
        /// by GetNextFilename.
        /// </summary>
        public static string NextAvailableFilename(string path)
        {
            // Short-cut if already available
            if (!File.Exists(path))
            {
                return path;
            }

            // If path has extension then insert the number pattern just before the extension and return next filename
            if (Path.HasExtension(path))
            {
                // Inserts "({0})" before the last occurrence of the extension, so "a.txt" becomes
                // "a({0}).txt".
                return GetNextFilename(path.Insert(path.LastIndexOf(Path.GetExtension(path)), _numberPattern));
            }

            // Otherwise just append the pattern to the path and return next filename
            return GetNextFilename(path + _numberPattern);
        }

        /// <summary>
        /// Doubles the upper bound until a number is free, then bisects; this assumes numbers are
        /// used without gaps. With 1..5 taken it probes 2, 4, 8, then 6 and 5, and returns 6.
        /// </summary>
        private static string GetNextFilename(string pattern)
        {
            string tmp = string.Format(pattern, 1);

            if (!File.Exists(tmp))
            {
                return tmp; // short-circuit if no matches
            }

            // Invariant: pattern(min) exists and pattern(max) does not.
            int min = 1, max = 2; // min is inclusive, max is exclusive/untested

            while (File.Exists(string.Format(pattern, max)))
            {
                min = max;
                max *= 2;
            }

            while (max != min + 1)
            {
                int pivot = (max + min) / 2;

                if (File.Exists(string.Format(pattern, pivot)))
                {
                    min = pivot;
                }
                else
                {
                    max = pivot;
                }
            }

            return string.Format(pattern, max);
        }
    }
}
