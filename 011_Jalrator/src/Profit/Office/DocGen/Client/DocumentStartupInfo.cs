/*
 * Stores environment, system, document id, document token and description values as named entries
 * in a DictionaryFile. An instance is built from values, from bytes through Import or from a file
 * through Load. ExportData and Save write the same dictionary back out. The startup file path is
 * the document path with ".init" appended.
 */
namespace Jalrator.Profit.Office.DocGen.Client
{
    public class DocumentStartupInfo
    {
        public static readonly string StartupFileExtension = "init";

        private const string _propIdDocumentId = "DocumentId";
        private const string _propIdSystemId = "SystemId";
        private const string _propIdDescription = "Description";
        private const string _propIdEnvironmentId = "EnvironmentId";
        private const string _propIdDocumentToken = "DocumentToken";

        /// <summary>
        /// Wraps a given dictionary as it is, without setting any property, which lets Import and
        /// Load keep their entries.
        /// </summary>
        private DocumentStartupInfo(DictionaryFile dictionaryFile)
        {
            _dictionaryFile = dictionaryFile;
        }

        /// <summary>
        /// Description is not set here, so a new instance has no description entry until one is
        /// assigned.
        /// </summary>
        public DocumentStartupInfo(string environmentId, string systemId, string documentId, string documentToken)
            : this(new DictionaryFile())
        {
            EnvironmentId = environmentId;
            SystemId = systemId;
            DocumentId = documentId;
            DocumentToken = documentToken;
        }

        DictionaryFile _dictionaryFile;

        public byte[] ExportData()
        {
            return _dictionaryFile.ExportData();
        }

        public static string GetStartupFilePath(string filePath)
        {
            // Appends rather than replaces the extension: report.docx becomes report.docx.init.
            return filePath + "." + StartupFileExtension;
        }

        /// <summary>
        /// Import and Load each fill a fresh DictionaryFile and wrap that same object, so the
        /// properties read directly from the imported entries.
        /// </summary>
        public static DocumentStartupInfo Import(byte[] data)
        {
            var dictionaryFile = new DictionaryFile();
            dictionaryFile.ImportData(data);
            return new DocumentStartupInfo(dictionaryFile);
        }

        public static DocumentStartupInfo Load(string startupFilePath)
        {
            var dictionaryFile = new DictionaryFile();
            dictionaryFile.Load(startupFilePath);
            return new DocumentStartupInfo(dictionaryFile);
        }

        public void Save(string startupFilePath)
        {
            _dictionaryFile.Save(startupFilePath);
        }

        public string Description
        {
            // Each getter casts directly: a stored value that isn't a string throws
            // InvalidCastException, and a null value reads as null.
            get => (string)_dictionaryFile[_propIdDescription];
            set => _dictionaryFile[_propIdDescription] = value;
        }

        public string DocumentId
        {
            get => (string)_dictionaryFile[_propIdDocumentId];
            set => _dictionaryFile[_propIdDocumentId] = value;
        }

        public string DocumentToken
        {
            get => (string)_dictionaryFile[_propIdDocumentToken];
            set => _dictionaryFile[_propIdDocumentToken] = value;
        }

        public string EnvironmentId
        {
            get => (string)_dictionaryFile[_propIdEnvironmentId];
            set => _dictionaryFile[_propIdEnvironmentId] = value;
        }

        public string SystemId
        {
            get => (string)_dictionaryFile[_propIdSystemId];
            set => _dictionaryFile[_propIdSystemId] = value;
        }
    }
}
