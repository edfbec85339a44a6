/*
 * Stores document metadata in the document's custom properties as one signed, '@'-separated text
 * and restores it from there. Load reads the base property, follows a chain of continuation
 * properties, joins the pieces and passes the text to ParsePropertyString. ParsePropertyString
 * decodes each positional field by its type prefix and rejects the result unless an MD5 of the
 * re-encoded fields equals the stored signature. ClearProperties walks the same chain to delete
 * it, and GetProfitFields turns the values that are set into table and field entries for XmlUtil.
 * Any exception while loading makes Load return null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Jalrator.Profit.Office.Client.Insite;
using Microsoft.Office.Core;

namespace Jalrator.Profit.Office.Addin.Client
{
    public class DocumentSettings
    {
        private const string _pocPropertyName = "POCProps";
        /// <summary>
        /// A folded part of exactly 250 characters holds 242 data characters, '#' at index 242,
        /// four index characters at 243 to 246 and '-&gt;#' at 247 to 249. Both chain walkers rely
        /// on these fixed offsets.
        /// </summary>
        private const int _pocMaxPropertyLength = 250;
        /// <summary>
        /// FiscalReport is derived from a FileName equal to this text rather than stored, so it is
        /// not covered by the hash.
        /// </summary>
        private const string _pocPropertyFiscalReportFileName = "FiscaleRTFRapportageJalrator";

        private bool SaveCopyToProfit { get; set; }
        public long BasicContactId { get; set; }
        public DateTime DateTime { get; set; }
        public string DateTimeString { get; set; }
        public string DocumentToken { get; set; }
        public string EnvironmentId { get; set; }
        public long FeatureValue1 { get; set; }
        public long FeatureValue2 { get; set; }
        public long FeatureValue3 { get; set; }
        public string FileId { get; set; }
        public string FileName { get; set; }
        public bool FiscalReport { get; set; }
        public long FiscalYear { get; set; }
        public string ProfitUser { get; set; }
        public long SaveAsPdf { get; set; }
        public string SubjectDescription { get; set; }
        public long SubjectFileId { get; set; }
        public long SubjectId { get; set; }
        public string SubjectReference { get; set; }
        public string SubjectText { get; set; }
        public long SubjectTypeId { get; set; }
        public long Version { get; set; }

        /// <summary>
        /// Each value is read before its property is deleted, because the name of the next part is
        /// inside that value. The walk stops at the first unfolded or absent part, since an absent
        /// part reads as empty. An exception ends the walk silently and leaves any later parts in
        /// place.
        /// </summary>
        public static void ClearProperties(DocumentProperties properties)
        {
            try
            {
                var docDataIndex = string.Empty;
                do
                {
                    var docData = GetCustomPropertyValue(properties, _pocPropertyName + docDataIndex);
                    ClearProperties(properties, _pocPropertyName + docDataIndex);

                    // Try to see if there is a further property to delete
                    docDataIndex = string.Empty;
                    if (!string.IsNullOrEmpty(docData) &&
                        docData.Length > 8 &&
                        docData.EndsWith("->#") &&
                        docData.Substring(docData.Length - 8, 1) == "#")
                    {
                        // The index is read at the fixed offset 243, so this assumes folded parts
                        // are exactly _pocMaxPropertyLength characters long.
                        docDataIndex = "_" + docData.Substring(_pocMaxPropertyLength - 7, 4); // _XXXX, XXXX = 4 chars of property index in hex
                    }
                }
                while (!string.IsNullOrEmpty(docDataIndex));  // Index is filled if there is a previous property available
            }
            catch
            {
                // not that important, as it will complain when found bad before
            }
        }

        /// <summary>
        /// Yields a field only for numbers greater than zero and non-empty strings, so zero or
        /// negative ids add nothing. The sequence is lazy and is rebuilt from the current
        /// properties on every enumeration.
        /// </summary>
        public IEnumerable<ProfitField> GetProfitFields()
        {
            if (SubjectFileId > 0)
            {
                yield return new ProfitField("Sbl", "SfId", SubjectFileId, true);
                yield return new ProfitField("Sbl", "CrDe", "true", true);
            }

            // Customer/Supplier/employee id
            if (BasicContactId > 0)
            {
                yield return new ProfitField("Sbl", "S_Bc", BasicContactId, true);
            }

            // Optional name
            if (!string.IsNullOrEmpty(SubjectDescription))
            {
                yield return new ProfitField("Sbj", "Ds", SubjectDescription, true);
            }

            if (!string.IsNullOrEmpty(SubjectText))
            {
                // Text of subject
                yield return new ProfitField("Sbj", "SbTx", SubjectText, true);
            }

            // Feature (hexvalue)
            if (FeatureValue1 > 0)
            {
                yield return new ProfitField("Sbj", "FvF1", FeatureValue1, true);
            }

            if (FeatureValue2 > 0)
            {
                yield return new ProfitField("Sbj", "FvF2", FeatureValue2, true);
            }

            if (FeatureValue3 > 0)
            {
                yield return new ProfitField("Sbj","FvF3", FeatureValue3, true);
            }

            // Fiscal year 
            if (FiscalYear > 0)
            {
                yield return new ProfitField("Sbl", "FiYe", FiscalYear, true);
            }

            // Insite info
            if (!string.IsNullOrEmpty(SubjectReference))
            {
                yield return new ProfitField("Sbl","UnRe", SubjectReference, true);
            }

            if (!string.IsNullOrEmpty(FileId))
            {
                yield return new ProfitField("Sbj", "FiId", FileId, true);
            }
        }

        /// <summary>
        /// Each pass of the loop checks whether the current part is folded. A folded part
        /// contributes its first 242 characters and names the next property to read, while an
        /// unfolded part is appended whole and ends the loop. For example, a 250-character base
        /// part followed by a 90-character continuation joins to 332 characters. The method returns
        /// null for an absent base property, a decode error or a signature mismatch, because
        /// ParsePropertyString throws inside this try.
        /// </summary>
        public static DocumentSettings Load(DocumentProperties documentProperties)
        {
            try
            {
                string docDataIndex;
                string docData = string.Empty;

                var docDataFoldded = GetCustomPropertyValue(documentProperties, _pocPropertyName);
                do
                {
                    docDataIndex = string.Empty;
                    var docDataPart = docDataFoldded;
                    if (!string.IsNullOrEmpty(docDataPart) &&
                        docDataPart.Length > 8 &&
                        docDataPart.EndsWith("->#") &&
                        docDataPart.Substring(docDataPart.Length - 8, 1) == "#")
                    {
                        docDataIndex = "_" + docDataPart.Substring(_pocMaxPropertyLength - 7, 4);
                        docDataPart = docDataPart.Substring(0, _pocMaxPropertyLength - 8);
                        // An absent continuation reads as empty, which ends the loop with only the
                        // pieces gathered so far.
                        docDataFoldded = GetCustomPropertyValue(documentProperties, _pocPropertyName + docDataIndex);
                    }

                    docData += docDataPart;
                }
                while (!string.IsNullOrEmpty(docDataIndex));

                if (!string.IsNullOrEmpty(docData))
                {
                    return ParsePropertyString(docData);
                }
            }
            catch
            {
                // ignore
                return null;
            }

            return null;
        }

        /// <summary>
        /// Matches the name exactly before deleting, so the indexer is used only for a name known
        /// to exist.
        /// </summary>
        private static void ClearProperties(DocumentProperties properties, string popName)
        {
            var found = false;
            foreach (DocumentProperty item in properties)
            {
                if (item.Name == popName)
                {
                    found = true;
                }
            }
            if (found)
            {
                properties[popName].Delete();
            }
        }

        /// <summary>
        /// Only 'L1' gives true, while 'L', 'L0' or any other tail gives false. Any other prefix
        /// throws, and an empty string throws from Substring.
        /// </summary>
        private static bool GetBoolValue(string value)
        {
            // Format L<true of false>
            var value2 = value.Substring(1);

            if (value[0] == 'L')
            {
                return value2.Length == 1 && value2[0] == '1';
            }

            throw new InvalidOperationException("Invalid type specified");
        }

        /// <summary>
        /// When names repeat, the last match wins. An absent name yields an empty string, which the
        /// callers treat as the end of the chain.
        /// </summary>
        private static string GetCustomPropertyValue(DocumentProperties properties, string propName)
        {
            string value = "";
            foreach (DocumentProperty prop in properties)
            {
                if (prop.Name == propName)
                {
                    value = prop.Value.ToString();
                }
            }
            return value;
        }

        /// <summary>
        /// Example: 'H1.5' gives the epoch below plus 36 hours. A prefix other than 'H' throws.
        /// </summary>
        private static DateTime GetDateTimeValue(string value)
        {
            // Format is H<date as days since 30-12-1899>
            var value2 = value.Substring(1);

            if (value[0] == 'H')
            {
                // Parsing with English formatting makes '.' the decimal point on any machine. As a
                // float, day counts from 32768 to 65535 resolve only to 1/256 day, about 5.6
                // minutes, but the hash is unaffected because it uses the raw DateTimeString.
                float days = float.Parse(value2.Trim(), CultureInfo.GetCultureInfo("en"));

                DateTime dt = new DateTime(1899, 12, 30);

                return dt.AddDays(days);
            }

            throw new InvalidOperationException("Invalid type specified");
        }

        /// <summary>
        /// Rebuilds the signed text: the fields are written in the order and with the prefixes that
        /// ParsePropertyString reads, the date text is written raw because it already starts with
        /// 'H', and '~-~*' follows the token. Changing the order, a prefix or a format makes stored
        /// documents fail to load.
        /// </summary>
        private string GetHash()
        {
            // SubjectTypeId passes through ReHex so that a value read back by GetLongValue2 prints
            // as the eight hex digits that were stored.
            var propertyString = string.Format("D{0:X}@I{1}@D{2:X}@D{3:X}@D{4:X}@D{5:X}@D{6:X}@I{7}@I{8}@D{9:X}@D{10:X}@D{11:X}@I{12}@I{13}@{14}@L{15}@I{16}@D{17}@I{18}@I{19}~-~*",
                Version,
                EnvironmentId,
                SubjectId,
                ReHex(SubjectTypeId),
                SubjectFileId,
                BasicContactId,
                FiscalYear,
                SubjectDescription,
                SubjectText,
                FeatureValue1,
                FeatureValue2,
                FeatureValue3,
                SubjectReference,
                FileName,
                DateTimeString,
                SaveCopyToProfit ? "1" : "",
                ProfitUser,
                SaveAsPdf,
                FileId,
                DocumentToken);

            return GetMD5Hash(propertyString);
        }

        /// <summary>
        /// Example: 'D1F' gives 31. Sixteen digits with the top bit set, such as sixteen F's, parse
        /// as the negative value -1, so negative numbers survive {0:X}.
        /// </summary>
        private static long GetLongValue(string value)
        {
            // Format is D<Long hex value>
            var value2 = value.Substring(1);

            if (value[0] == 'D')
            {
                return long.Parse(value2, NumberStyles.HexNumber);
            }

            throw new InvalidOperationException("Invalid type specified");
        }

        /// <summary>
        /// The hex text is converted to a 32-bit int, so 'DFFFFFFFF' gives -1. Nine or more digits
        /// overflow and throw, which Load turns into null.
        /// </summary>
        private static long GetLongValue2(string value)
        {
            // Format is D<Long hex value>
            var value2 = value.Substring(1);

            if (value[0] == 'D')
            {
                return Convert.ToInt32(value2, 16);
            }

            throw new InvalidOperationException("Invalid data");
        }

        /// <summary>
        /// Hashes the bytes of the input in the platform's default encoding and returns the 16-byte
        /// digest as 32 lowercase hex characters, which is the form kept in the signature field.
        /// </summary>
        private string GetMD5Hash(string input)
        {
            //create new instance of md5
            var md5 = new MD5CryptoServiceProvider();

            //convert the input text to array of bytes
            var inputBytes = Encoding.Default.GetBytes(input);

            //compute the hash
            inputBytes = md5.ComputeHash(inputBytes);

            //create new instance of StringBuilder to save hashed data
            var builder = new StringBuilder();

            //loop for each byte and add it to StringBuilder
            foreach (var inputByte in inputBytes)
            {
                builder.Append(inputByte.ToString("x2").ToLower());
            }

            // return hexadecimal string
            return builder.ToString();
        }

        private static string GetStringValue(string value)
        {
            var converter = new StringConverter();

            // Format is I<Quoted escaped string>
            var value2 = value.Substring(1);

            // Parse the quoted string
            if (value[0] == 'I')
            {
                return (string)converter.ConvertFromString(value2);
            }

            throw new InvalidOperationException("Invalid type specified");
        }

        /// <summary>
        /// Fields are positional, so the text needs at least 21 '@'-separated pieces. Any '@'
        /// inside a value shifts all later indices and leads to a decode error or a hash mismatch.
        /// </summary>
        private static DocumentSettings ParsePropertyString(string property)
        {
            var documentSettings = new DocumentSettings();

            string[] parts = property.Split('@');

            documentSettings.Version = GetLongValue(parts[0]);
            documentSettings.EnvironmentId = GetStringValue(parts[1]);
            documentSettings.SubjectId = GetLongValue(parts[2]);
            documentSettings.SubjectTypeId = GetLongValue2(parts[3]);
            documentSettings.SubjectFileId = GetLongValue(parts[4]);
            documentSettings.BasicContactId = GetLongValue(parts[5]);
            documentSettings.FiscalYear = GetLongValue(parts[6]);
            documentSettings.SubjectDescription = GetStringValue(parts[7]);
            documentSettings.SubjectText = GetStringValue(parts[8]);
            documentSettings.FeatureValue1 = GetLongValue(parts[9]);
            documentSettings.FeatureValue2 = GetLongValue(parts[10]);
            documentSettings.FeatureValue3 = GetLongValue(parts[11]);
            documentSettings.SubjectReference = GetStringValue(parts[12]);
            documentSettings.FileName = GetStringValue(parts[13]);
            documentSettings.DateTimeString = parts[14];
            documentSettings.DateTime = GetDateTimeValue(documentSettings.DateTimeString);
            documentSettings.SaveCopyToProfit = GetBoolValue(parts[15]);
            documentSettings.ProfitUser = GetStringValue(parts[16]);
            documentSettings.SaveAsPdf = GetLongValue(parts[17]);
            documentSettings.FileId = GetStringValue(parts[18]);
            // Removes the four-character trailer '~-~*' that the signed text carries after the
            // token.
            documentSettings.DocumentToken = GetStringValue(parts[19].Substring(0, parts[19].Length - 4));

            // Special for fiscal reports
            documentSettings.FiscalReport = string.Compare(GetStringValue(parts[13]), _pocPropertyFiscalReportFileName, StringComparison.Ordinal) == 0;

            // The 21st piece holds the MD5 that GetHash recomputes, so an edit to any hashed field
            // causes rejection.
            var devineSignature = GetStringValue(parts[20]);
            if (documentSettings.GetHash() != devineSignature)
            {
                throw new InvalidOperationException("Invalid data");
            }

            return documentSettings;
        }

        /// <summary>
        /// Keeps only the low 32 bits, read as an unsigned value. For example, -1 prints as sixteen
        /// F's, and its last eight give 4294967295, which prints as FFFFFFFF again, while 31 stays
        /// 31.
        /// </summary>
        private long ReHex(long input)
        {
            var hex = input.ToString("X");
            if (hex.Length > 8)
            {
                return long.Parse(hex.Substring(hex.Length - 8), NumberStyles.HexNumber);
            }

            return long.Parse(hex, NumberStyles.HexNumber);
        }
    }
}
