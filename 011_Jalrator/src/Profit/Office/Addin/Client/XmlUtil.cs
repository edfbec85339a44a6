/*
 * Serializes fields into XML bytes. A SubjectValues root holds one Table element per distinct
 * table id, in order of first appearance, and each table lists its fields in input order as Field
 * elements with the value as text. Characters that XML cannot hold are stripped first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Jalrator.Profit.Office.Client.Insite;

namespace Jalrator.Profit.Office.Addin.Client
{
    public class XmlUtil
    {
        public static byte[] GetValuesXmlBytes(IEnumerable<ProfitField> values)
        {
            var valueXml = new XDocument(new XElement("SubjectValues"));
            var elem = valueXml.Element("SubjectValues");

            // values is enumerated here and again once per table, so a lazy source is re-run each
            // time.
            foreach (string tableId in values.Select(v => v.Table).Distinct())
            {
                elem.Add(new XElement("Table", new XAttribute("id", tableId)));

                XElement tElement = elem.LastNode as XElement;
                foreach (ProfitField value in values.Where(v => v.Table == tableId))
                {
                    var val = value.Value;
                    // A null value fails verification and becomes an empty string. Cleaning tests
                    // each character alone, so once a string holds one invalid character, its
                    // surrogate pairs, such as emoji, are stripped too.
                    if (!IsValidXmlString(val))
                    {
                        val = RemoveInvalidXmlChars(val);
                    }

                    var element = new XElement("Field", val, new XAttribute("id", value.Id));
                    if (value.PocProps)
                    {
                        element.Add(new XAttribute("fieldEnabled", "false"));
                    }
                    tElement.Add(element);
                }
            }

            using (var stream = new MemoryStream())
            {
                var writer = XmlWriter.Create(stream);
                valueXml.Save(writer);
                // Closing the writer flushes the document into the stream, and ToArray copies the
                // whole buffer regardless of Position.
                writer.Close();
                stream.Position = 0;

                return stream.ToArray();
            }
        }

        private static bool IsValidXmlString(string text)
        {
            try
            {
                XmlConvert.VerifyXmlChars(text);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string RemoveInvalidXmlChars(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }

            var validXmlChars = text.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray();
            return new string(validXmlChars);
        }
    }
}
