/*
 * Keeps an analysis workbook's startup values in a DictionaryFile under fixed string keys and
 * exposes them as typed properties. The public constructor fills a fresh dictionary with the ids,
 * mode and flags. Load reads a saved file and wraps the filled dictionary as it is, and Save
 * writes the dictionary back. The ids and the mode are cast straight from the dictionary with no
 * fallback, while optional values go through TryGetValue and give null or false when absent or of
 * another type. Member filters are a second DictionaryFile, serialized to bytes and stored as a
 * Base64 string.
 */
using System;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Startup data for an analysis workbook, held as named values in a DictionaryFile.
    /// </summary>
    public class AnalysisStartupInfo
    {
        /// <summary>
        /// Startup files sit next to the workbook with this extra extension.
        /// </summary>
        public static readonly string StartupFileExtension = "init";

        /// <summary>
        /// These strings are the keys written to the startup file, so renaming one stops files
        /// saved under the old name from yielding that value.
        /// </summary>
        private const string _propIdEnvironmentId = "EnvironmentId";
        private const string _propIdSystemId = "SystemId";
        private const string _propIdAnalysisId = "AnalysisId";
        private const string _propIdStartupMode = "StartupMode";
        private const string _propIdIsInMemoryView = "IsInMemoryView";
        private const string _propIdIsUnattended = "IsUnattended";
        private const string _propIdIsGenerated = "IsGenerated";
        private const string _propIdIsDistributed = "IsDistributed";
        private const string _propIdDocumentToken = "DocumentToken";
        private const string _propIdUnitId = "UnitId";
        private const string _propIdInMemoryViewMetaData = "InMemoryViewMetaData";
        private const string _propIdInMemoryViewData = "InMemoryViewData";
        private const string _propIdHandlerData = "HandlerData";
        private const string _propIdMemberFilterData = "MemberFilterData";

        DictionaryFile _dictionaryFile;

        /// <summary>
        /// Used by Load to wrap an already filled dictionary without resetting its values.
        /// </summary>
        private AnalysisStartupInfo(DictionaryFile dictionaryFile)
        {
            _dictionaryFile = dictionaryFile;
        }

        public AnalysisStartupInfo(string environmentId, string systemId, string analysisId, AnalysisStartupMode startupMode,
            bool isInMemoryView, bool isUnattended, bool isGenerated)
            : this(new DictionaryFile())
        {
            EnvironmentId = environmentId;
            SystemId = systemId;
            AnalysisId = analysisId;
            StartupMode = startupMode;
            // These three flags have only getters, so the constructor writes them straight into
            // the dictionary and nothing in this class changes them later.
            _dictionaryFile[_propIdIsInMemoryView] = isInMemoryView;
            _dictionaryFile[_propIdIsUnattended] = isUnattended;
            _dictionaryFile[_propIdIsGenerated] = isGenerated;
            // Written so every new file holds the key, though the getter would also give false
            // when it is missing.
            IsDistributed = false;
        }

        /// <summary>
        /// For example, "analysis.xlsx" gives "analysis.xlsx.init".
        /// </summary>
        public static string GetStartupFilePath(string workbookPath)
        {
            return workbookPath + "." + StartupFileExtension;
        }

        public static AnalysisStartupInfo Load(string startupFilePath)
        {
            var dictionaryFile = new DictionaryFile();
            // The dictionary is filled before wrapping, and the private constructor sets no
            // values, so only what the file holds is present.
            dictionaryFile.Load(startupFilePath);
            return new AnalysisStartupInfo(dictionaryFile);
        }

        public void Save(string startupFilePath)
        {
            _dictionaryFile.Save(startupFilePath);
        }

        public string AnalysisId
        {
            // A direct cast: a stored value of another type throws InvalidCastException instead of
            // giving null.
            get => (string)_dictionaryFile[_propIdAnalysisId];
            set => _dictionaryFile[_propIdAnalysisId] = value;
        }

        public string DocumentToken
        {
            // Optional, unlike the ids: it gives null when the key is absent or holds a
            // non-string.
            get => GetValueOrDefault<string>(_propIdDocumentToken);
            set => _dictionaryFile[_propIdDocumentToken] = value;
        }

        public string EnvironmentId
        {
            get => (string)_dictionaryFile[_propIdEnvironmentId];
            set => _dictionaryFile[_propIdEnvironmentId] = value;
        }

        public bool IsDistributed
        {
            get => GetValueOrDefault<bool>(_propIdIsDistributed);
            set => _dictionaryFile[_propIdIsDistributed] = value;
        }

        public bool IsGenerated => GetValueOrDefault<bool>(_propIdIsGenerated);

        public bool IsInMemoryView => GetValueOrDefault<bool>(_propIdIsInMemoryView);

        public bool IsUnattended => GetValueOrDefault<bool>(_propIdIsUnattended);

        /// <summary>
        /// The mode is stored as its Int32 value.
        /// </summary>
        public AnalysisStartupMode StartupMode
        {
            // Any stored int converts, even one matching no named member, which gives an unnamed
            // mode value.
            get => (AnalysisStartupMode)(int)_dictionaryFile[_propIdStartupMode];
            set => _dictionaryFile[_propIdStartupMode] = (int)value;
        }

        public string SystemId
        {
            get => (string)_dictionaryFile[_propIdSystemId];
            set => _dictionaryFile[_propIdSystemId] = value;
        }

        /// <summary>
        /// Null when the startup file names no unit.
        /// </summary>
        public string UnitId
        {
            get => GetValueOrDefault<string>(_propIdUnitId);
            set => _dictionaryFile[_propIdUnitId] = value;
        }

        public bool TryGetHandlerData(out string handlerData)
        {
            return TryGetValue(_propIdHandlerData, out handlerData);
        }

        public void SetHandlerData(string handlerData)
        {
            _dictionaryFile[_propIdHandlerData] = handlerData;
        }

        public bool TryGetInMemoryViewData(out object[,] data)
        {
            // Only a stored two-dimensional object array counts, and any other stored type gives
            // false with data null.
            return TryGetValue(_propIdInMemoryViewData, out data);
        }

        public bool TryGetInMemoryViewMetaData(out string metaData)
        {
            return TryGetValue(_propIdInMemoryViewMetaData, out metaData);
        }

        public void SetInMemoryViewMetaData(string metaData)
        {
            _dictionaryFile[_propIdInMemoryViewMetaData] = metaData;
        }

        /// <summary>
        /// The member filters: a DictionaryFile's data, keyed by "systemId/viewId", or null when
        /// there are none.
        /// </summary>
        public byte[] GetMemberFilterData()
        {
            // The stored string is decoded back to the original bytes, and a missing key or a
            // non-string value gives null.
            return TryGetValue(_propIdMemberFilterData, out string data) ? Convert.FromBase64String(data) : null;
        }

        public void SetMemberFilterData(byte[] memberFilterData)
        {
            // Convert.ToBase64String throws ArgumentNullException for null, so this cannot be used
            // to clear the filters.
            _dictionaryFile[_propIdMemberFilterData] = Convert.ToBase64String(memberFilterData);
        }

        public bool TryGetMemberFilter(string systemId, string viewId, out string filter)
        {
            filter = null;
            byte[] data = GetMemberFilterData();
            if (data == null)
            {
                return false;
            }

            // Each call decodes and imports the whole filter dictionary again, and nothing is
            // cached between calls.
            var filters = new DictionaryFile();
            filters.ImportData(data);
            // For systemId "S1" and viewId "V2" the key is "S1/V2". A non-string entry under that
            // key gives false with filter still null.
            if (filters.TryGetValue(systemId + "/" + viewId, out object value) && value is string text)
            {
                filter = text;
                return true;
            }

            return false;
        }

        private T GetValueOrDefault<T>(string key)
        {
            // A missing key and a wrongly typed value both give the default, which is null for
            // string and false for bool.
            return TryGetValue(key, out T value) ? value : default(T);
        }

        private bool TryGetValue<T>(string key, out T value)
        {
            // The is-T test skips a value of another type instead of throwing, so a bool stored
            // under a string key reads as absent.
            if (_dictionaryFile.TryGetValue(key, out object stored) && stored is T typed)
            {
                value = typed;
                return true;
            }

            value = default(T);
            return false;
        }
    }
}
