// Stand-in for the Office host API: how Word and Excel keep a document's custom document properties
// in its file, the /docProps/custom.xml part of an OPC package (System.IO.Packaging), read into and
// written from the in-memory DocumentPropertyCollection.
using System;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Core
{
    internal static class CustomPropertiesPart
    {
        private const string RelationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties";
        private const string ContentType = "application/vnd.openxmlformats-officedocument.custom-properties+xml";
        private const string FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

        private static readonly Uri PartUri = new Uri("/docProps/custom.xml", UriKind.Relative);
        private static readonly XNamespace Ns = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
        private static readonly XNamespace Vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";

        /// <summary>
        /// Adds the package's custom properties to the collection.
        /// </summary>
        public static void Read(Package package, DocumentPropertyCollection properties)
        {
            PackageRelationship relationship = package.GetRelationshipsByType(RelationshipType).FirstOrDefault();
            if (relationship == null)
            {
                return;
            }

            PackagePart part = package.GetPart(PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri));
            XElement root;
            using (Stream stream = part.GetStream(FileMode.Open, FileAccess.Read))
            {
                root = XElement.Load(stream);
            }

            foreach (XElement property in root.Elements(Ns + "property"))
            {
                XElement value = property.Elements().FirstOrDefault();
                if (value == null)
                {
                    continue;
                }

                MsoDocProperties type;
                object typedValue;
                switch (value.Name.LocalName)
                {
                    case "i4":
                    case "int":
                        type = MsoDocProperties.msoPropertyTypeNumber;
                        typedValue = int.Parse(value.Value, CultureInfo.InvariantCulture);
                        break;
                    case "bool":
                        type = MsoDocProperties.msoPropertyTypeBoolean;
                        typedValue = XmlConvert.ToBoolean(value.Value);
                        break;
                    case "filetime":
                        type = MsoDocProperties.msoPropertyTypeDate;
                        typedValue = DateTime.Parse(value.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                        break;
                    case "r8":
                        type = MsoDocProperties.msoPropertyTypeFloat;
                        typedValue = double.Parse(value.Value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        type = MsoDocProperties.msoPropertyTypeString;
                        typedValue = value.Value;
                        break;
                }

                // Every property is added with LinkToContent false and no link source, so a
                // property's linkTarget attribute is never read. Office keeps such a property
                // linked to the document content it names.
                properties.Add((string)property.Attribute("name"), false, type, typedValue, null);
            }
        }

        /// <summary>
        /// Writes the collection as the package's custom properties part (none when it is empty), in
        /// place of those the package holds.
        /// </summary>
        public static void Write(Package package, DocumentPropertyCollection properties)
        {
            foreach (PackageRelationship relationship in package.GetRelationshipsByType(RelationshipType).ToArray())
            {
                Uri partUri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri);
                if (package.PartExists(partUri))
                {
                    package.DeletePart(partUri);
                }

                package.DeleteRelationship(relationship.Id);
            }

            if (properties.Count == 0)
            {
                return;
            }

            var root = new XElement(Ns + "Properties", new XAttribute(XNamespace.Xmlns + "vt", Vt));
            int pid = 2;
            foreach (DocumentPropertyItem property in properties)
            {
                root.Add(new XElement(Ns + "property",
                    new XAttribute("fmtid", FormatId),
                    new XAttribute("pid", pid++),
                    new XAttribute("name", property.Name),
                    ToVariant(property.Type, property.Value)));
            }

            PackagePart part = package.CreatePart(PartUri, ContentType);
            package.CreateRelationship(PartUri, TargetMode.Internal, RelationshipType);
            using (Stream stream = part.GetStream(FileMode.Create))
            {
                root.Save(stream, SaveOptions.DisableFormatting);
            }
        }

        private static XElement ToVariant(MsoDocProperties type, object value)
        {
            switch (type)
            {
                case MsoDocProperties.msoPropertyTypeNumber:
                    return new XElement(Vt + "i4", Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture));
                case MsoDocProperties.msoPropertyTypeBoolean:
                    return new XElement(Vt + "bool", XmlConvert.ToString(Convert.ToBoolean(value)));
                case MsoDocProperties.msoPropertyTypeDate:
                    return new XElement(Vt + "filetime", Convert.ToDateTime(value).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
                case MsoDocProperties.msoPropertyTypeFloat:
                    return new XElement(Vt + "r8", Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
                default:
                    return new XElement(Vt + "lpwstr", Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
    }
}
