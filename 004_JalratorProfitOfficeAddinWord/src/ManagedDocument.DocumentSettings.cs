namespace Jalrator.Profit.Office.Addin.Word
{
    using Jalrator.Profit.Office.Addin.Client;

    internal partial class ManagedDocument
    {
        /// <summary>
        /// The Profit link read from the document's properties; null for a document that is not in
        /// Profit yet.
        /// </summary>
        public DocumentSettings DocumentSettings { get; set; }

        /// <summary>
        /// The Word document, for the fiscal report checks that read its variables.
        /// </summary>
        internal Microsoft.Office.Interop.Word.Document NativeDocument => _nativeDocument;
    }
}
