/*
 * Produces file paths and names for use on disk: a non-colliding variant of an existing path, and
 * a file name with invalid characters removed.
 */
using System;
using System.IO;

namespace Jalrator.Profit.Office
{
    /// <remarks>
    /// See also "http://msdn.microsoft.com/en-us/library/windows/desktop/aa365247(v=vs.85).aspx".
    /// </remarks>
    public static class PathHelper
    {
        private static readonly string _invalidFileNameCharacters =
            new string(Path.GetInvalidFileNameChars());

        public static string GetUniqueFilePath(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return filePath;
            }
            
            string extension = Path.GetExtension(filePath);
            // Numbering goes before the extension. If "report.xlsx" exists, the first free name
            // among "report(1).xlsx" through "report(9998).xlsx" is returned; a path without an
            // extension simply gets the suffix appended.
            string fileNameBase = filePath.Substring(0, filePath.Length - extension.Length);
            
            for (int i = 1; i < 9999; ++i)
            {
                string uniqueFilePath = fileNameBase + "(" + i + ")" + extension;
            
                if (!File.Exists(uniqueFilePath))
                {
                    return uniqueFilePath;
                }
            }
            
            throw new Exception("Failed to create a unique file path for: " + filePath);
        }

        public static string GetValidFileName(string name)
        {
            return GetValidFileName(name, _invalidFileNameCharacters);
        }

        public static string GetValidFileName(string name, string invalidFileNameCharacters)
        {
            char[] chars = name.ToCharArray();
            int charCount = name.Length;
            
            int writeIndex = 0;
            bool wasInvalidChar = false;

            // Compacts the array in place. A space is written only after at least one character
            // was skipped, so writeIndex never passes readIndex.
            for (int readIndex = 0; readIndex < charCount; ++readIndex)
            {
                if (invalidFileNameCharacters.IndexOf(chars[readIndex]) >= 0)
                {
                    wasInvalidChar = true;
                    continue;
                }

                // Each run of invalid characters becomes one space, except at the start or before
                // an existing space, and a trailing run is dropped. Examples: "a:b" and "a: b"
                // both give "a b", ":ab" gives "ab", and "ab?" gives "ab".
                if (wasInvalidChar == true)
                {
                    if (writeIndex > 0 && chars[readIndex] != ' ')
                    {
                        chars[writeIndex] = ' ';
                        ++writeIndex;
                    }

                    wasInvalidChar = false;
                }

                chars[writeIndex] = chars[readIndex];
                ++writeIndex;
            }

            // An empty input, or one made only of invalid characters, yields "_".
            return writeIndex > 0
                ? new string(chars, 0, writeIndex)
                : "_";
        }
    }
}
