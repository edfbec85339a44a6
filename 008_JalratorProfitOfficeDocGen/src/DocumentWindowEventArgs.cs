using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Word;

namespace Jalrator.Profit.Office.DocGen {
    /// <summary>
    /// Document event EventArgs
    /// </summary>
    internal class DocumentWindowEventArgs : DocumentEventArgs {
        /// <summary>
        /// The window
        /// </summary>
        C<Microsoft.Office.Interop.Word.Window> _window;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="document">The document</param>
        /// <param name="window">The window</param>
        public DocumentWindowEventArgs(C<Document> document, C<Microsoft.Office.Interop.Word.Window> window) : base(document) {
            // Like the document, the window wrapper is stored as given and never disposed by these
            // args, so the caller keeps ownership of both.
            _window = window;
        }

        /// <summary>
        /// Get the window
        /// </summary>
        public C<Microsoft.Office.Interop.Word.Window> Window {
            get { return _window; }
        }
    }
}
