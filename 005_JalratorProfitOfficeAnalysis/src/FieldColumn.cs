namespace Jalrator.Profit.Office.Analysis
{
  /// <summary>
  /// A view field placed on a data sheet: the reference to its header cell. Owns its
  /// RangeReference, which is disposed with the column.
  /// </summary>
  internal class FieldColumn : DisposableTracker
  {
    public FieldColumn()
      : base()
    {
      _fieldCellReference = new RangeReference();
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if (disposing)
      {
        Disposer.Dispose(ref _fieldCellReference);
      }
    }

    public RangeReference FieldCellReference
    {
      get { return _fieldCellReference; }
    }

    public string FieldId
    {
      get { return _fieldId; }
      set { _fieldId = value; }
    }

    private RangeReference _fieldCellReference;
    private string _fieldId;
  }
}
