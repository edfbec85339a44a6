/*
 * Keeps custom properties in the /docProps/custom.xml part of an Open Packaging Conventions
 * package. The part and its XML tree are loaded lazily and cached. Each change only edits the
 * in-memory tree and sets a dirty flag, and Dispose() writes the tree back when it is dirty and
 * then closes the package. If the part or its relationship is missing, both are created only when
 * the tree is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Packaging;
using System.Xml.Linq;

namespace Jalrator.Profit.Office
{
    public class OfficeDocumentPropertiesPackage : OfficeDocumentProperties, IDisposable
    {
        private const string _relTypeCustomProps = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties";
        /// <summary>
        /// This fmtid is stamped on every property element this class creates.
        /// </summary>
        private const string _valueTypeIdstring = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

        private static readonly XNamespace _xNsDefault = XNamespace.Get(
            "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties");

        private static readonly XNamespace _xNsValueTypes = XNamespace.Get(
            "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");

        private static readonly Uri _customPropertiesUri =
            new Uri("/docProps/custom.xml", UriKind.Relative);

        private PackagePart _customPropertiesPart;
        /// <summary>
        /// Set after the first relationship lookup, so an absent part is not searched for again.
        /// </summary>
        private bool _isCcustomPropertiesPartChecked;
        private bool _isDirty;
        /// <summary>
        /// Stays 0 until the first GetNewPid call; after that it holds the last pid handed out.
        /// </summary>
        private int _maxPid;
        private Package _package;
        private XElement _xCustomProperties;

        private OfficeDocumentPropertiesPackage(Package package)
        {
            _package = package;
        }

        /// <summary>
        /// The finalizer path neither saves nor closes, so changes are written only when Dispose()
        /// is called.
        /// </summary>
        ~OfficeDocumentPropertiesPackage()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true && _package != null)
            {
                // Save must run before Close, while the package can still be written; a second
                // Dispose finds _package null and does nothing.
                this.Save();

                _package.Close();
                _package = null;
            }
        }

        public static OfficeDocumentPropertiesPackage Open(string filePath, bool isWritable)
        {
            FileAccess fileAccess = isWritable == true
                ? FileAccess.ReadWrite
                : FileAccess.Read;

            Package package = Package.Open(filePath, FileMode.Open, fileAccess);

            return new OfficeDocumentPropertiesPackage(package);
        }

        public static OfficeDocumentPropertiesPackage Open(Stream stream)
        {
            FileAccess fileAccess = stream.CanWrite == true
                ? FileAccess.ReadWrite
                : FileAccess.Read;

            Package package = Package.Open(stream, FileMode.Open, fileAccess);

            return new OfficeDocumentPropertiesPackage(package);
        }

        protected override string GetInternalPropertyValueOrNull(string name)
        {
            XElement xElement = this.GetProperty(name, false);

            if (xElement != null)
            {
                // The value is the first child node, which is the vt:lpwstr element this class
                // writes; the cast assumes that child is an element.
                XElement xValue = (XElement)xElement.FirstNode;

                if (xValue != null)
                {
                    return xValue.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Returning false for an absent element is what stops the slice loops in the base class.
        /// </summary>
        protected override bool RemoveInternalProperty(string name)
        {
            XElement xElement = this.GetProperty(name, false);

            if (xElement != null)
            {
                xElement.Remove();
                _isDirty = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// With createIfNeeded true, GetProperty adds a new element with an empty lpwstr child when
        /// the name is new, so FirstNode is that child.
        /// </summary>
        protected override void SetInternalPropertyValue(string name, string value)
        {
            ((XElement)this.GetProperty(name, true).FirstNode).Value = value;
            _isDirty = true;
        }

        private PackagePart GetCustomPropertiesPart(bool createIfNeeded)
        {
            if (_customPropertiesPart == null)
            {
                if (_isCcustomPropertiesPartChecked == false)
                {
                    // When any custom-properties relationship exists, the part is taken from the
                    // fixed /docProps/custom.xml URI, not from the relationship's target.
                    if (_package.GetRelationshipsByType(_relTypeCustomProps).FirstOrDefault() != null)
                    {
                        _customPropertiesPart = _package.GetPart(_customPropertiesUri);
                    }

                    _isCcustomPropertiesPartChecked = true;
                }

                if (_customPropertiesPart == null && createIfNeeded == true)
                {
                    // Creates the part, a package-level relationship to it, and an initial empty
                    // Properties document, so the part holds valid XML before Save overwrites it.
                    _customPropertiesPart = _package.CreatePart(_customPropertiesUri,
                        "application/vnd.openxmlformats-officedocument.custom-properties+xml");

                    _package.CreateRelationship(_customPropertiesUri, TargetMode.Internal, _relTypeCustomProps);

                    using (Stream stream = _customPropertiesPart.GetStream(FileMode.Create))
                    {
                        GetEmptyProperties().Save(stream, SaveOptions.DisableFormatting);
                    }

                    _isDirty = true;
                }
            }

            return _customPropertiesPart;
        }

        private XElement GetEmptyProperties()
        {
            // The root element is in the custom-properties namespace and declares the vt prefix
            // for the value-type children.
            return new XElement(_xNsDefault + "Properties",
                new XAttribute(XNamespace.Xmlns + "vt", _xNsValueTypes));
        }

        private int GetNewPid()
        {
            // On the first call, the next pid is one above the largest existing pid attribute.
            // With no pid at all, the counter starts at 1 and is incremented to 2. Example:
            // existing pids 2 and 5 give 6, and later calls give 7, then 8. A pid that is not an
            // integer makes int.Parse throw.
            if (_maxPid == 0)
            {
                XElement xProperties = this.GetPropertiesDoc(false);

                if (xProperties != null)
                {
                    IEnumerable<int> validPids = xProperties.Elements(_xNsDefault + "property")
                        .Select(i => new { element = i, pidAttribute = i.Attribute("pid") })
                        .Where(a => a.pidAttribute != null)
                        .Select(a => int.Parse(a.pidAttribute.Value));

                    if (validPids.Any() == true)
                    {
                        _maxPid = validPids.Max() + 1;
                        return _maxPid;
                    }
                }

                _maxPid = 1;
            }

            ++_maxPid;

            return _maxPid;
        }

        private XElement GetPropertiesDoc(bool createIfNeeded)
        {
            // A load failure leaves the cache null, so a later call tries the part again.
            if (_xCustomProperties == null)
            {
                PackagePart customPropertiesPart = this.GetCustomPropertiesPart(false);

                if (customPropertiesPart != null)
                {
                    using (Stream stream = customPropertiesPart.GetStream(FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            _xCustomProperties = XElement.Load(stream);
                        }
                        catch (Exception e)
                        {
                            throw new Exception("Failed to parse custom properties.", e);
                        }
                    }
                }

                // With no part, createIfNeeded builds the tree in memory only; Save creates the
                // part itself.
                if (_xCustomProperties == null && createIfNeeded == true)
                {
                    _xCustomProperties = this.GetEmptyProperties();
                }
            }

            return _xCustomProperties;
        }

        private XElement GetProperty(string name, bool createIfNeeded)
        {
            XElement xElement = null;
            XElement xProperties = this.GetPropertiesDoc(false);

            if (xProperties != null)
            {
                // Matches on the name attribute only, and the first element with that name wins.
                xElement = xProperties.Elements(_xNsDefault + "property")
                    .FirstOrDefault(i => HasAttributeValue(i, "name", name));
            }

            if (xElement == null && createIfNeeded == true)
            {
                xElement = new XElement(_xNsDefault + "property",
                    new XAttribute("fmtid", _valueTypeIdstring),
                    new XAttribute("pid", this.GetNewPid()),
                    new XAttribute("name", name),
                    new XElement(_xNsValueTypes + "lpwstr", string.Empty));

                // The document tree is created only now, when a property is actually added.
                if (xProperties == null)
                {
                    xProperties = this.GetPropertiesDoc(true);
                }

                xProperties.Add(xElement);
                _isDirty = true;
            }

            return xElement;
        }

        private static bool HasAttributeValue(XElement xElement, string attributeName, string value)
        {
            XAttribute xAttribute = xElement.Attribute(attributeName);

            return xAttribute != null && xAttribute.Value == value;
        }

        private void Save()
        {
            // FileMode.Create truncates the part, so the whole tree replaces any earlier content.
            if (_isDirty == true)
            {
                XElement xMain = this.GetPropertiesDoc(true);

                using (Stream stream = this.GetCustomPropertiesPart(true).GetStream(FileMode.Create))
                {
                    xMain.Save(stream, SaveOptions.DisableFormatting);
                }

                _isDirty = false;
            }
        }
    }
}
