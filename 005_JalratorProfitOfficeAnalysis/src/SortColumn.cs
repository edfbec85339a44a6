/*
 * Holds one sort key as a cell reference, field id and order; the instance owns its cell reference
 * and disposes it.
 */
namespace Jalrator.Profit.Office.Analysis
{
  internal class SortColumn : DisposableTracker
  {
    public SortColumn()
      : base()
    {
      _cellReference = new RangeReference();
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if (disposing)
      {
        Disposer.Dispose(ref _cellReference);
      }
    }

    public RangeReference CellReference
    {
      get { return _cellReference; }
      // Assigning does not dispose the previous reference; whatever is assigned last is disposed
      // with this instance.
      set { _cellReference = value; }
    }

    public string FieldId
    {
      get { return _fieldId; }
      set { _fieldId = value; }
    }

    public SortOrder Order
    {
      get { return _order; }
      set { _order = value; }
    }

    private RangeReference _cellReference;
    private SortOrder _order;
    private string _fieldId;
  }
}
