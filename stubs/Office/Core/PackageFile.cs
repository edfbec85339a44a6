// Stand-in for the Office host API: what the stand-in Word and Excel share in reading and writing
// their files as OPC packages (System.IO.Packaging).
using System;
using System.IO;
using System.IO.Packaging;

namespace Microsoft.Office.Core
{
    internal static class PackageFile
    {
        public static bool IsPackage(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            try
            {
                using (Package.Open(path, FileMode.Open, FileAccess.Read))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a part in place of the one the package holds under that name.
        /// </summary>
        public static void WritePart(Package package, Uri uri, string contentType, byte[] content)
        {
            if (package.PartExists(uri))
            {
                package.DeletePart(uri);
            }

            using (Stream stream = package.CreatePart(uri, contentType).GetStream())
            {
                stream.Write(content, 0, content.Length);
            }
        }
    }
}
