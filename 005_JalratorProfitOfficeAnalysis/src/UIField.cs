using Jalrator.Profit.Office.Client;
using Microsoft.Office.Interop.Excel;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// The UI related columns or fields in the analysis.
    /// </summary>
    internal class UIField : DisposableTracker
    {
        //-----------------------------------------------------------------------------------------------------------
        #region Private Fields

        /// <summary>
        /// The description of the column or field.
        /// </summary>
        private string _description;

        /// <summary>
        /// The field ID of the column if it's a field, null otherwise.
        /// </summary>
        private string _fieldId;

        /// <summary>
        /// The cell where the field or column is positioned on the sheet.
        /// </summary>
        private C<Range> _fieldRange;

        #endregion Private Fields

        //===========================================================================================================
        #region Constructors and Destructors

        /// <summary>
        /// Creates a UI field instance, usually meant for columns.
        /// </summary>
        /// <param name="description">The column name or description.</param>
        public UIField(string description)
        {
            // Only the description is set; the field ID and field range stay null, so callers must
            // allow for a null FieldRange.
            _description = description;
        }

        /// <summary>
        /// Creates a UI field instance, usually meant for fields.
        /// </summary>
        /// <param name="description">The field name or description.</param>
        /// <param name="fieldId">The field ID on the sheet.</param>
        /// <param name="fieldRange">The field label range where the text is written.</param>
        public UIField(string description, string fieldId, C<Range> fieldRange)
        {
            // The instance takes ownership of the field range and releases it on dispose, so
            // callers should pass a range they no longer dispose themselves.
            _description = description;
            _fieldId = fieldId;
            _fieldRange = fieldRange;
        }

        /// <summary>
        /// The base is disposed first, then the owned range; the range is released only on an
        /// explicit dispose, never from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                Disposer.Dispose(ref _fieldRange);
            }
        }

        #endregion Constructors and Destructors

        //===========================================================================================================
        #region Public Properties

        /// <summary>
        /// The description of the column or field.
        /// </summary>
        public string Description => _description;

        /// <summary>
        /// The field ID of the column if it's a field, null otherwise.
        /// </summary>
        public string FieldId => _fieldId;

        /// <summary>
        /// The cell where the field or column is positioned on the sheet.
        /// </summary>
        public C<Range> FieldRange => _fieldRange;

        #endregion Public Properties
    }
}
