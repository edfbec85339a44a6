/*
 * Models one field value with its table, id and a pocprops flag, and converts lists of fields to
 * and from a ProfitFields XML document. Build produces the standard subject fields and AddFileId
 * appends a file id field. ToXml and FromXml round-trip a list, writing the flag as "1" or "0".
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Jalrator.Profit.Office.Client.Insite
{
    public class ProfitField
    {
        public ProfitField(string table, string id, string value, bool pocprops)
        {
            Table = table;
            Id = id;
            Value = value;
            PocProps = pocprops;
        }

        /// <summary>
        /// Numeric values are stored as their string form, so Value is a string in every case.
        /// </summary>
        public ProfitField(string table, string id, long value, bool pocprops)
        {
            Table = table;
            Id = id;
            Value = value.ToString();
            PocProps = pocprops;
        }

        /// <summary>
        /// Concat is lazy, so the new field is added only when the result is enumerated.
        /// </summary>
        public static IEnumerable<ProfitField> AddFileId(IEnumerable<ProfitField> fields, string fileId)
        {
            return fields.Concat(new[] { new ProfitField("Sbj", "FiId", fileId, true) });
        }

        /// <summary>
        /// Yields lazily: Ds unless skipSubject is set, SbTx every time (empty by default), the
        /// three Sbl fields only when bcid is set, and S_Cd only when both bcid and cdid are set,
        /// so a cdid without a bcid is dropped.
        /// </summary>
        public static IEnumerable<ProfitField> Build(string subject, string bcid = "", string cdid = "", string inhoud = "", bool skipSubject = false)
        {
            if (!skipSubject) yield return new ProfitField("Sbj", "Ds", subject, false);
            yield return new ProfitField("Sbj", "SbTx", inhoud, false);
            if (!string.IsNullOrEmpty(bcid))
            {
                yield return new ProfitField("Sbl", "S_Bc", bcid, false);
                yield return new ProfitField("Sbl", "CrDe", "true", false);
                yield return new ProfitField("Sbl", "SfId", "3", false);
            }
            if (!string.IsNullOrEmpty(bcid) && !string.IsNullOrEmpty(cdid))
            {
                yield return new ProfitField("Sbl", "S_Cd", cdid, false);
            }
        }

        /// <summary>
        /// Each ProfitField element needs all four attributes, otherwise reading .Value throws when
        /// that element is reached. pocprops is true only for the exact value "1".
        /// </summary>
        public static IEnumerable<ProfitField> FromXml(XDocument xml)
        {
            foreach (var x in xml.Descendants("ProfitField"))
            {
                yield return new ProfitField(
                    x.Attribute("table").Value, x.Attribute("id").Value,
                    x.Attribute("value").Value, x.Attribute("pocprops").Value == "1");
            }
        }

        public static XDocument ToXml(ProfitField[] fields)
        {
            var doc = new XDocument(new XElement("ProfitFields"));
            var pfxml = doc.Element("ProfitFields");
            foreach (var field in fields)
            {
                pfxml.Add(
                    new XElement("ProfitField",
                        new XAttribute("id", field.Id),
                        new XAttribute("table", field.Table),
                        new XAttribute("value", field.Value),
                        new XAttribute("pocprops", field.PocProps ? "1" : "0"))
                );
            }
            return doc;
        }

        public string Id { get; set; }
        public bool PocProps { get; set; }
        public string Table { get; set; }
        public string Value { get; set; }
    }
}
