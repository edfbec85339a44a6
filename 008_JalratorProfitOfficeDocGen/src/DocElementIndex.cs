using System.Collections.Generic;
using System.Linq;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.DocGen {
    /// <summary>
    /// Index of document elements, used for efficent lookup by using start index
    /// </summary>
    internal class DocElementIndex : System.IDisposable {
        /// <summary>
        /// Entries
        /// </summary>
        List<DocElement> _entries;

        /// <summary>
        /// Finalizer
        /// </summary>
        ~DocElementIndex() {
            // Only unmanaged cleanup runs here. The entries are skipped because they may already
            // have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">True if this object is managed</param>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // Entries are released only on explicit Dispose, never from the finalizer path.
                Disposer.DisposeEnumerable(ref _entries);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entries">The entries</param>
        DocElementIndex(List<DocElement> entries) {
            _entries = entries;
        }

        /// <summary>
        /// Create an index of the document given as argument
        /// </summary>
        /// <param name="document">The document to index</param>
        public static DocElementIndex Create(C<Microsoft.Office.Interop.Word.Document> document) {
            var entries = new List<DocElement>();

            // Iterate document fields
            using (var fields = document.Com.Fields.Wrap()) {
                // Word collections are 1-based, and the count is read once. Fields that parse as a
                // paragraph symbol produce no entry.
                for (int i = fields.Com.Count, j = 1; j <= i; j++) {
                    using (var field = fields.Com[j].Wrap()) {
                        if (DocElement.TryCreate(field, out var entry)) {
                            entries.Add(entry);
                        }
                    }
                }
            }

            // Sort entries by their document position
            entries.Sort((a, b) => a.StartIndex.CompareTo(b.StartIndex));

            // Create index instance
            return new DocElementIndex(entries);
        }

        /// <summary>
        /// Remove item from the index
        /// </summary>
        /// <param name="item">The item to remove</param>
        public void RemoveAndDispose(DocElement item) {
            // An item the index does not hold is neither removed nor disposed.
            if (_entries.Remove(item)) {
                item.Dispose();
            }
        }

        /// <summary>
        /// Get the entries
        /// </summary>
        public IReadOnlyList<DocElement> Entries {
            // This is the live list, sorted by StartIndex and including invalid entries. Removals
            // made through RemoveAndDispose show up here.
            get { return _entries; }
        }

        /// <summary>
        /// Get the valid entries
        /// </summary>
        public IReadOnlyList<DocElement> ValidEntries {
            // A new array is built on each read, so removing entries while iterating it does not
            // disturb the loop.
            get { return _entries.Where(i => i.IsValid).ToArray(); }
        }
    }
}
