// Stand-in for the Office host API: a document's custom document properties
// (Microsoft.Office.Core.DocumentProperties as Office hands it out), kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The custom properties of one document. Items are 1-based like the Office collection; an
    /// index that is a string looks the property up by name.
    /// </summary>
    public class DocumentPropertyCollection : DocumentProperties
    {
        private readonly List<DocumentPropertyItem> _items = new List<DocumentPropertyItem>();

        /// <summary>
        /// Raised when a property is added, changed or deleted (a workbook is then no longer
        /// saved).
        /// </summary>
        internal event Action Changed;

        public int Count
        {
            get { return _items.Count; }
        }

        public DocumentProperty this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    foreach (DocumentPropertyItem item in _items)
                    {
                        if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                        {
                            return item;
                        }
                    }

                    throw new ArgumentException("Value does not fall within the expected range.");
                }

                int index = Convert.ToInt32(Index);
                if (index < 1 || index > _items.Count)
                {
                    throw new ArgumentException("Value does not fall within the expected range.");
                }

                return _items[index - 1];
            }
        }

        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
        {
            var item = new DocumentPropertyItem(this, Name, (MsoDocProperties)Convert.ToInt32(Type), Value);
            _items.Add(item);
            OnChanged();
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }

        internal void Remove(DocumentPropertyItem item)
        {
            _items.Remove(item);
            OnChanged();
        }

        internal void OnChanged()
        {
            Changed?.Invoke();
        }
    }

    /// <summary>
    /// One custom document property.
    /// </summary>
    public class DocumentPropertyItem : DocumentProperty
    {
        private readonly DocumentPropertyCollection _owner;
        private object _value;

        internal DocumentPropertyItem(DocumentPropertyCollection owner, string name, MsoDocProperties type, object value)
        {
            _owner = owner;
            Name = name;
            Type = type;
            _value = value;
        }

        public string Name { get; set; }

        public MsoDocProperties Type { get; private set; }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                _owner.OnChanged();
            }
        }

        public void Delete()
        {
            _owner.Remove(this);
        }
    }
}
