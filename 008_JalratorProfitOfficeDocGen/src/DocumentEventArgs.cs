using System;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.DocGen {
    /// <summary>
    /// Document event EventArgs
    /// </summary>
    internal class DocumentEventArgs : EventArgs {
        /// <summary>
        /// The document
        /// </summary>
        C<Microsoft.Office.Interop.Word.Document> _document;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="document">The document</param>
        public DocumentEventArgs(C<Microsoft.Office.Interop.Word.Document> document) {
            // The wrapper is stored as given, and these args never dispose it, so the caller keeps
            // ownership of the document.
            _document = document;
        }

        /// <summary>
        /// Get the document
        /// </summary>
        public C<Microsoft.Office.Interop.Word.Document> Document {
            get { return _document; }
        }
    }
}
