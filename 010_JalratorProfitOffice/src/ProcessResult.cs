/*
 * Carries a result made of Success and optional ErrorMessage and ErrorDetail texts, and
 * round-trips it as versioned XML text. Export and Import do the conversion. Save writes Export's
 * text through TempFileHandler and commits it, and Load or TryLoad read a file back through
 * Import. FromException fills both texts from ExceptionHandler's text provider.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace Jalrator.Profit.Office
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("b349f83e-97f6-4850-b417-0a867225185a")]
    [ProgId("JalratorProfitOffice.ProcessResult")]
    [ComDefaultInterface(typeof(_ProcessResult))]
    [Serializable]
    public class ProcessResult : _ProcessResult
    {
        #region Constants

        private const string _resultFileExtension = "log";
        private const int _version = 1;

        #endregion Constants

        #region Instance Methods

        /// <summary>
        /// Builds a ProcessResult root with version 1 and a Success child holding true or false.
        /// Null or empty messages are left out, and non-empty ones are wrapped in CDATA so markup
        /// characters keep their literal form. ToString omits the XML declaration.
        /// </summary>
        public string Export()
        {
            var document = new XDocument(
                new XElement("ProcessResult",
                             new XAttribute("version", _version),
                             new XElement("Success", Success)));

            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                document.Root.Add(new XElement("ErrorMessage", new XCData(ErrorMessage)));
            }

            if (!string.IsNullOrEmpty(ErrorDetail))
            {
                document.Root.Add(new XElement("ErrorDetail", new XCData(ErrorDetail)));
            }

            return document.ToString();
        }

        /// <summary>
        /// Success stays false, its default; the user text becomes ErrorMessage and the log text
        /// becomes ErrorDetail.
        /// </summary>
        public static ProcessResult FromException(Exception ex)
        {
            return new ProcessResult()
            {
                ErrorMessage = ExceptionHandler.GetUserText(ex),
                ErrorDetail = ExceptionHandler.GetLogText(ex)
            };
        }

        /// <summary>
        /// Example: work\book.xlsx becomes work\book.log, and a path without an extension gets .log
        /// appended.
        /// </summary>
        public static string GetResultFilePath(string filePath)
        {
            return Path.ChangeExtension(filePath, _resultFileExtension);
        }

        /// <summary>
        /// Throws when the version attribute or the Success element is missing or can't be parsed.
        /// A missing message element leaves that property as it was, so importing into a reused
        /// instance can keep old messages.
        /// </summary>
        public void Import(string data)
        {
            var document = XDocument.Parse(data);
            var rootNode = document.Root;
            var version = XmlConvert.ToInt32(rootNode.Attribute("version").Value);

            if (version != _version)
            {
                throw new Exception("Unsupported version: " + version);
            }

            // XmlConvert.ToBoolean accepts true, false, 1 and 0; Export writes only true or false.
            Success = XmlConvert.ToBoolean(rootNode.Element("Success").Value);

            var errorMessageNode = rootNode.Element("ErrorMessage");

            if (errorMessageNode != null)
            {
                ErrorMessage = errorMessageNode.Value;
            }

            var errorDetailNode = rootNode.Element("ErrorDetail");

            if (errorDetailNode != null)
            {
                ErrorDetail = errorDetailNode.Value;
            }
        }

        public void Load(string filePath)
        {
            LoadInternal(filePath, false);
        }

        public void Save(string filePath)
        {
            using (var fileHandler = TempFileHandler.Create(filePath, true))
            {
                using (var stream = new FileStream(fileHandler.TempFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // StreamWriter uses UTF-8 by default; disposing it flushes and closes the file
                    // stream before Commit runs.
                    using (var writer = new System.IO.StreamWriter(stream))
                    {
                        writer.Write(Export());
                    }
                }

                fileHandler.Commit();
            }
        }

        public bool TryLoad(string filePath)
        {
            return LoadInternal(filePath, true);
        }

        /// <summary>
        /// Follows the same rules as DictionaryFile's loader: a missing file or an IOException
        /// returns false only when allowReadFailure is set, and XML or version errors are always
        /// wrapped and thrown.
        /// </summary>
        private bool LoadInternal(string filePath, bool allowReadFailure)
        {
            if (!File.Exists(filePath))
            {
                if (allowReadFailure)
                {
                    return false;
                }

                throw new Exception("File not found: " + filePath);
            }

            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        Import(reader.ReadToEnd());
                    }

                    return true;
                }
                catch (IOException)
                {
                    if (allowReadFailure)
                    {
                        return false;
                    }

                    throw;
                }
                catch (Exception ex)
                {
                    throw new Exception("Failed to read data from file: " + filePath, ex);
                }
            }
        }

        #endregion Instance Methods

        #region Properties

        public string ErrorDetail { get; set; }

        public string ErrorMessage { get; set; }

        public bool Success { get; set; }

        #endregion
    }
}
