using Microsoft.Office.Core;
using System;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Exposes a COM document properties collection through the dynamic binder. Values are read and
    /// written as strings only, and lookups match the first property whose name equals the given
    /// one exactly (case-sensitive).
    /// </summary>
    public class OfficeDocumentPropertiesVsto : OfficeDocumentProperties, IDisposable
    {
        #region Fields

        private C<dynamic> _properties;

        #endregion

        #region Constructor

        public OfficeDocumentPropertiesVsto(object documentProperties)
        {
            this._properties = C.WrapDynamic((dynamic)documentProperties);
        }

        #endregion

        #region Destructor

        ~OfficeDocumentPropertiesVsto()
        {
            Dispose(false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Disposes the specified object.
        /// </summary>
        /// <param name="disposing">Indicates if the dispose method was called directly or from the destructor.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The collection is released only on an explicit Dispose, never from the finalizer.
            // Setting it to null makes repeated Dispose calls do nothing.
            if (disposing && _properties != null)
            {
                _properties.Dispose();
                _properties = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes the specified property.
        /// </summary>
        /// <param name="name">The name of the property to remove.</param>
        /// <returns>
        /// <c>True</c> if the property was removed; otherwise, <c>false</c> if it could not be removed.
        /// </returns>
        protected override bool RemoveInternalProperty(string name)
        {
            using (C<dynamic> property = GetPropertyOrNull(name))
            {
                if (property != null)
                {
                    // Delete removes the property from the document itself, not just this handle.
                    property.Com.Delete();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the value of the specified property.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <returns>The property value or <c>null</c> if the property was not found.</returns>
        protected override string GetInternalPropertyValueOrNull(string name)
        {
            using (C<dynamic> property = GetPropertyOrNull(name))
            {
                if (property != null)
                {
                    // A property stored with a non-string type, such as a number or date, makes
                    // this cast throw.
                    return (string)property.Com.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the value of the specified property, adding the property if it does not exist.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        protected override void SetInternalPropertyValue(string name, string value)
        {
            using (C<dynamic> property = GetPropertyOrNull(name))
            {
                if (property != null)
                {
                    property.Com.Value = value;
                }
                else
                {
                    // New properties are string typed and not linked to content. The returned
                    // object is not needed, so it is disposed at once.
                    new C<dynamic>(_properties.Com.Add(name, false, MsoDocProperties.msoPropertyTypeString, value, null), true).Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the word document property with the specified name.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <returns>The property or <c>null</c> if the property was not found.</returns>
        private C<dynamic> GetPropertyOrNull(string name)
        {
            // The COM collection is 1-based, so the loop runs from 1 to Count inclusive. Count is
            // read once, before the first item.
            for (int count = _properties.Com.Count, i = 1; i <= count; i++)
            {
                using (C<dynamic> property = C.WrapDynamic(_properties.Com[i]))
                {
                    if (property.Com.Name == name)
                    {
                        // The loop's own handle is disposed when the using block exits. The caller
                        // disposes the returned value.
                        return property.WrapAsOwner();
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
