/*
 * Wraps an open Excel workbook that belongs to an analysis and keeps the analysis state attached
 * to it. Create builds the instance and runs Initialize, which finds the sheet named
 * "JalratorAdminSheet", creates or deserializes its AdminDataSheet, copies the startup identifiers
 * into the meta data, builds an AnalysisClient and hooks the workbook events. ManagedDataSheets
 * are registered into a list and looked up by name, live sheet index or member id. Sheet changes
 * and sheet activations are routed to data-sheet validation and integrity checks. The class also
 * saves, closes, runs macros and resolves named ranges and addresses, translating R1C1 references
 * with the row and column letters Excel reports. Disposing unhooks the events and disposes the
 * sheets it holds.
 */
using Jalrator.AnalysisServiceReference;
using Jalrator.Profit.Office.Analysis.Client;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Analysis
{
  internal class ManagedWorkbook : WorkbookWrapper
  {
    private ManagedWorkbook(
      ManagedExcelApp excelApp,
      C<Workbook> nativeWorkbook,
      string environmentName)
      : base(nativeWorkbook, environmentName)
    {
      // Each instance gets a fresh id, so two wrappers over the same workbook can be told apart.
      _instanceId = Guid.NewGuid();
      _managedApp = excelApp;
    }

    ~ManagedWorkbook()
    {
      Dispose(false);
    }

    /// <summary>
    /// Managed members are released only on the explicit path; the finalizer passes false and goes
    /// straight to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Events are unhooked before the sheets they reference are disposed.
        ConnectEvents(false);

        Disposer.Dispose(ref _dataSheets);
        Disposer.Dispose(ref _tempInitialSheet);
        Disposer.Dispose(ref _adminSheet);
      }

      base.Dispose(disposing);
    }

    public bool Close(bool saveChanges)
    {
      if (NativeWorkbook != null)
      {
        // The count is taken before closing because Close can return without closing the workbook;
        // only a changed count is taken as proof that it closed.
        int workbookCount = _managedApp.GetWorkbookCount();

        NativeWorkbook.Com.Close(saveChanges);

        if (workbookCount != _managedApp.GetWorkbookCount())
        {
          // The app then drops its entries for workbooks that are gone.
          _managedApp.ManagedWorkbooks.ValidateClosedWorkbooks();
          return true;
        }
      }

      return false;
    }

    public bool ContainsNamedRange(string name)
    {
      C<Microsoft.Office.Interop.Excel.Name> namedRange;
      if (TryGetNamedRange(name, out namedRange))
      {
        // Only existence matters here, so the found name is disposed at once.
        namedRange.Dispose();
        return true;
      }

      return false;
    }

    /// <summary>
    /// Splits off an optional "Sheet!" prefix at the last '!' and an optional range at the last
    /// ':', then converts each half, e.g. "Data!R1C1:R2C3" becomes "Data!" + A1(R1C1) + ":" +
    /// A1(R2C3). A '!' or ':' at position 0 is not treated as a separator.
    /// </summary>
    public string ConvertReferenceFromR1C1ToA1(string referenceR1C1)
    {
      string targetPrefix;
      string targetRangeReference;
      var exclamationMarkPos = referenceR1C1.LastIndexOf('!');
      if (exclamationMarkPos > 0)
      {
        targetPrefix = referenceR1C1.Substring(0, exclamationMarkPos + 1);
        targetRangeReference = referenceR1C1.Substring(exclamationMarkPos + 1);
      }
      else
      {
        targetPrefix = null;
        targetRangeReference = referenceR1C1;
      }

      var colonPos = targetRangeReference.LastIndexOf(':');
      if (colonPos > 0)
      {
        var from = GetSingleReferenceFromR1C1ToA1(targetRangeReference.Substring(0, colonPos));
        var to = GetSingleReferenceFromR1C1ToA1(targetRangeReference.Substring(colonPos + 1));
        return targetPrefix + from + ':' + to;
      }
      else
      {
        return targetPrefix + GetSingleReferenceFromR1C1ToA1(targetRangeReference);
      }
    }

    /// <summary>
    /// Factory that builds and initializes in one step; if Initialize throws, the half-built
    /// instance is disposed before the exception propagates.
    /// </summary>
    public static ManagedWorkbook Create(
      ManagedExcelApp excelApp,
      C<Workbook> nativeWorkbook,
      AnalysisStartupInfo startupInfo)
    {
      ManagedWorkbook result = new ManagedWorkbook(excelApp, nativeWorkbook, startupInfo.EnvironmentId);
      try
      {
        result.Initialize(startupInfo);
        return result;
      }
      catch
      {
        result.Dispose();
        throw;
      }
    }

    public Jalrator.AnalysisServiceReference.AnalysisMetaDataDto ReadMetaDataDto()
    {
      // Falls back to an empty string when there is no startup info or it holds no in-memory view
      // meta data.
      string inMemoryMetaData;
      if (_startupInfo == null || _startupInfo.TryGetInMemoryViewMetaData(out inMemoryMetaData) == false)
      {
        inMemoryMetaData = string.Empty;
      }

      return _client.ReadAnalysisMetaData(MetaData.AnaylsisId, IsMaintenanceMode, inMemoryMetaData);
    }

    public void SaveIfNeeded(ProgressText info = null)
    {
      if (NativeWorkbook.Com.FileFormat != XlFileFormat.xlExcel12)
      {
        // Cells with certain formats (like BooleansInAnalysisExcel.xlsx) produce an error while saving in xlsx format.
        // (It's not clear if this an Excel bug or an unsupported feature.)

        if (info != null)
        {
          info.Text = SR.SavingLocalFile;
        }

        // The old path is read before SaveAs, because FullName reports the new path once SaveAs
        // has run.
        var oldFilePath = NativeWorkbook.Com.FullName;
        // The .xlsb path is made unique so an existing file is not overwritten; the old file is
        // then deleted.
        var newFilePath = PathHelper.GetUniqueFilePath(System.IO.Path.ChangeExtension(oldFilePath, "xlsb"));

        NativeWorkbook.Com.SaveAs(newFilePath, XlFileFormat.xlExcel12, AccessMode: XlSaveAsAccessMode.xlNoChange);
        DebugHelper.DeleteFile(oldFilePath);
      }
      else if (NativeWorkbook.Com.Saved == false)
      {
        if (info != null)
        {
          info.Text = SR.SavingLocalFile;
        }

        NativeWorkbook.Com.Save();
      }
    }

    public bool TryExecuteMacro(string name, object parameter = null)
    {
      // Holding Shift skips macro execution and reports it as not run.
      if (WinApi.IsShiftKeyDown)
      {
        return false;
      }

      object result;
      // The macro name is qualified with the quoted workbook path, so Application.Run looks for it
      // in this workbook.
      string macroFullName = string.Format("'{0}'!{1}", NativeWorkbook.Com.FullName, name);
      try
      {
        if (parameter == null)
        {
          result = _managedApp.NativeExcel.Run(macroFullName);
        }
        else
        {
          result = _managedApp.NativeExcel.Run(macroFullName, parameter);
        }
      }
      catch
      {
        // NOTE: This catch will also catch user cancelation of running macros with blocked UI (like UserForms).
        return false;
      }

      // A VBA error value returned by the macro is logged, yet the call still counts as executed
      // and returns true.
      VbaError vbaError;
      if (VbaError.TryParse(result, out vbaError))
      {
        try
        {
          throw new Exception(string.Format("Error executing macro {0}: {1}", macroFullName, vbaError.GetUserText()));
        }
        catch (Exception exception)
        {
          ExceptionHandlerEventLog.Handle(exception);
        }
      }

      return true;
    }

    /// <summary>
    /// The name comparison ignores case; the first match wins.
    /// </summary>
    public bool TryGetDataSheet(string sheetName, out ManagedDataSheet dataSheet)
    {
      dataSheet =
        _dataSheets.FirstOrDefault(
          i => i.Name.EqualsAnyCase(sheetName));

      return dataSheet != null;
    }

    public bool TryGetDataSheet(C<Worksheet> nativeSheet, out ManagedDataSheet dataSheet)
    {
      return TryGetDataSheet(nativeSheet.Com.Index, out dataSheet);
    }

    /// <summary>
    /// Compares against each sheet's current Excel index, so the lookup follows sheets that have
    /// been moved.
    /// </summary>
    public bool TryGetDataSheet(int sheetIndex, out ManagedDataSheet dataSheet)
    {
      dataSheet =
        _dataSheets.FirstOrDefault(
          i => i.NativeSheet.Com.Index == sheetIndex);

      return dataSheet != null;
    }

    /// <summary>
    /// Scans the workbook's Names collection, which is indexed from 1, comparing names without
    /// regard to case. On success the caller owns the returned object and disposes it, as
    /// ContainsNamedRange does.
    /// </summary>
    public bool TryGetNamedRange(string name, out C<Microsoft.Office.Interop.Excel.Name> namedRange)
    {
      using (var workbookWrapper = NativeWorkbook.Com.Names.Wrap())
      {
        int count = workbookWrapper.Com.Count;
        for (int i = 1; i <= count; ++i)
        {
          using (var namedRangeWrapper = workbookWrapper.Com.Item(i).Wrap<Microsoft.Office.Interop.Excel.Name>())
          {
            if (name.EqualsAnyCase(namedRangeWrapper.Com.Name))
            {
              namedRange = namedRangeWrapper.WrapAsOwner();
              return true;
            }
          }
        }
      }

      namedRange = null;
      return false;
    }

    /// <summary>
    /// Returns false when the address does not parse, the sheet is missing or Excel rejects the
    /// range. An exception from the R1C1 conversion is not caught here and propagates.
    /// </summary>
    public bool TryGetRange(string address, bool isR1C1Format, out C<Range> range)
    {
      string worksheetName;
      string targetRangeReference;
      if (RangeReference.TryParseTargetAddress(address, out worksheetName, out targetRangeReference))
      {
        C<Worksheet> nativeSheet;
        if (NativeWorkbook.TryGetWorksheet(worksheetName, out nativeSheet))
        {
          using (nativeSheet)
          {
            if (isR1C1Format)
            {
              targetRangeReference = this.ConvertReferenceFromR1C1ToA1(targetRangeReference);
            }

            try
            {
              range = nativeSheet.GetRange(targetRangeReference);
              return true;
            }
            catch
            {
            }
          }
        }
      }

      range = null;
      return false;
    }

    public void ValidateFileFormat()
    {
      if (NativeWorkbook.Com.FileFormat != XlFileFormat.xlExcel12)
      {
        throw new MessageException(SR.CurrentWorkbookIsSavedInUnsupportedFormat);
      }
    }

    /// <summary>
    /// Excel needs at least one visible sheet, and the admin sheet is made very hidden at the end
    /// of this method. If too few sheets are visible, a temporary sheet is added. Once enough
    /// sheets are visible, a temporary sheet added earlier is deleted again.
    /// </summary>
    public void ValidateVisibleSheetAvailable()
    {
      int visibleSheetsCount = 0;
      using (var sheets = NativeWorkbook.GetWorksheets())
      {
        foreach (C<Worksheet> sheet in sheets)
        {
          if (sheet.Com.Visible == XlSheetVisibility.xlSheetVisible)
          {
            ++visibleSheetsCount;
            // Counting stops at 2, because no required minimum is higher.
            if (visibleSheetsCount > 1)
            {
              break;
            }
          }
        }
      }

      // A visible admin sheet is itself among the counted sheets, so it raises the minimum.
      // Example: the admin sheet is visible and one data sheet is visible, so the count is 2 and
      // the minimum is 2, and no sheet is added; the admin sheet alone gives a count of 1, and a
      // sheet is added.
      int minVisibleSheetsCount = _adminSheet.NativeWorkSheet.Com.Visible == XlSheetVisibility.xlSheetVisible ? 2 : 1;
      if (visibleSheetsCount < minVisibleSheetsCount)
      {
        try
        {
          _tempInitialSheet = NativeWorkbook.AddWorksheet();
        }
        catch (Exception exception)
        {
          throw new Exception("Failed to add initial sheet.", exception);
        }
      }
      else if (_tempInitialSheet != null)
      {
        _tempInitialSheet.TryDelete();
        Disposer.Dispose(ref _tempInitialSheet);
      }

      if (_adminSheet.NativeWorkSheet.Com.Visible != XlSheetVisibility.xlSheetVeryHidden)
      {
        _adminSheet.NativeWorkSheet.Com.Visible = XlSheetVisibility.xlSheetVeryHidden;
      }
    }

    public void WriteMetaData(AdminDataSerializationType serializationType)
    {
      _adminSheet.Serialize(serializationType);
    }

    public ManagedDataSheet ActiveManagedDataSheet
    {
      get
      {
        using (var nativeSheet = NativeWorkbook.GetActiveWorksheetOrNull())
        {
          ManagedDataSheet dataSheet;
          if (nativeSheet != null && TryGetDataSheet(nativeSheet, out dataSheet))
          {
            return dataSheet;
          }
        }

        return null;
      }
    }

    public AdminDataSheet AdminSheet
    {
      get { return _adminSheet; }
    }

    public AnalysisClient Client
    {
      get { return _client; }
    }

    public ICollection<ManagedDataSheet> DataSheets
    {
      get { return _dataSheets; }
    }

    public Guid InstanceId
    {
      get { return _instanceId; }
    }

    public bool IsIntegrityCompromised
    {
      get { return _isIntegrityCompromised; }
      set { _isIntegrityCompromised = value; }
    }

    public bool IsMaintenanceMode
    {
      get { return _startupInfo != null && _startupInfo.StartupMode == AnalysisStartupMode.Maintenance; }
    }

    /// <summary>
    /// Inverts Excel's Saved flag; setting true marks the workbook dirty.
    /// </summary>
    public bool IsModifiedSinceLastSave
    {
      get { return NativeWorkbook.Com.Saved == false; }
      set { NativeWorkbook.Com.Saved = value == false; }
    }

    public bool IsSavingInProfit
    {
      get { return _isSavingInProfit; }
      set { _isSavingInProfit = value; }
    }

    /// <summary>
    /// True if an earlier save from Excel found unsaved changes, or if the workbook is dirty now.
    /// </summary>
    public bool IsSavingInProfitNeeded
    {
      get { return _isSavingInProfitNeeded || IsModifiedSinceLastSave; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is updated.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is updated; otherwise, <c>false</c>.
    /// </value>
    public bool IsUpdated
    {
      get
      {
        return _isUpdated;
      }
      set
      {
        // Only an actual change touches Saved: becoming updated marks the workbook saved, and
        // becoming not updated marks it modified.
        if (_isUpdated != value)
        {
          _isUpdated = value;
          IsModifiedSinceLastSave = !_isUpdated;
        }
      }
    }

    public bool IsValidated
    {
      get { return _isValidated; }
      set { _isValidated = value; }
    }

    public ManagedExcelApp ManagedApp
    {
      get { return _managedApp; }
    }

    /// <summary>
    /// Row and column limits are taken from the admin sheet's grid.
    /// </summary>
    public int MaxColumnCount
    {
      get { return _adminSheet.NativeWorkSheet.GetColumnCount(); }
    }

    public int MaxRowCount
    {
      get { return _adminSheet.NativeWorkSheet.GetRowCount(); }
    }

    public AnalysisMetaData MetaData
    {
      get { return _adminSheet.MetaData; }
    }

    public AnalysisStartupInfo StartupInfo
    {
      get { return _startupInfo; }
      set { _startupInfo = value; }
    }

    internal void RegisterDataSheet(ManagedDataSheet sheet)
    {
      _dataSheets.Add(sheet);
    }

    /// <summary>
    /// Removes the first sheet whose member id matches without regard to case; returns false if
    /// there is none.
    /// </summary>
    internal bool TryRemoveDataSheet(string memberId)
    {
      var index = _dataSheets.FindIndex(i => i.MemberMetaData.MemberId.EqualsAnyCase(memberId));
      if (index >= 0)
      {
        _dataSheets.RemoveAt(index);
        return true;
      }

      return false;
    }

    private void MetaData_CategoryCountChanged(object sender, EventArgs e)
    {
      _managedApp.NotifyActiveWorkbookCategoryCountChanged(this);
    }

    private void Workbook_BeforeSave(bool saveasui, ref bool cancel)
    {
      // This only ever sets the flag; nothing in this class clears it.
      if (NativeWorkbook.Com.Saved == false)
      {
        // If there are unsaved changes we need to save in Profit.
        _isSavingInProfitNeeded = true;
      }
    }

    private void Workbook_SheetChange(object sh, Range target)
    {
      // Re-entrancy guard: a sheet change raised while a change is being handled is ignored, and
      // the finally block resets the guard even if validation throws.
      if (_isCheetChanging)
      {
        return;
      }

      _isCheetChanging = true;
      try
      {
        var worksheet = sh as Worksheet;
        if (worksheet != null)
        {
          ManagedDataSheet dataSheet;
          // Only sheets registered as data sheets are validated. Errors go to ExceptionHandler
          // instead of back into Excel's event.
          if (TryGetDataSheet(worksheet.Index, out dataSheet))
          {
            using (var rangeWrapper = target.WrapReference<Range>())
            {
              var localRange = rangeWrapper;
              ExceptionHandler.Handle(() => dataSheet.ValidateOnChange(localRange));
            }
          }
        }
      }
      finally
      {
        _isCheetChanging = false;
      }
    }

    /// <summary>
    /// Returns the list position (0-based) of the sheet with that name, compared without regard to
    /// case. Throws if the workbook has no such sheet.
    /// </summary>
    private int GetAdminSheetIndex(IList<C<Worksheet>> sheets)
    {
      int sheetCount = sheets.Count;
      for (int sheetIndex = 0; sheetIndex < sheetCount; ++sheetIndex)
      {
        if (sheets[sheetIndex].Com.Name.EqualsAnyCase("JalratorAdminSheet"))
        {
          return sheetIndex;
        }
      }

      throw new Exception("Missing admin worksheet.");
    }

    /// <summary>
    /// Reads the R1C1 address of cell (1,1) once and takes its first and third characters as the
    /// row and column letters; in English Excel the address is "R1C1", giving 'R' and 'C'. The
    /// result is cached in a static field shared by all instances.
    /// </summary>
    private ReferenceInfoR1C1 GetReferenceInfoR1C1()
    {
      if (_referenceInfoR1C1 == null)
      {
        const int rowIndex = 1;
        const int columnIndex = 1;
        using (var cells = _adminSheet.NativeWorkSheet.Com.Cells.Wrap())
        using (var cellsRange = cells.GetCellRange(rowIndex, columnIndex))
        {
          string addressR1C1 = cellsRange.Com.get_AddressLocal(
            RowAbsolute: rowIndex,
            ColumnAbsolute: columnIndex,
            ReferenceStyle: XlReferenceStyle.xlR1C1);

          _referenceInfoR1C1 = new ReferenceInfoR1C1
          {
            RowChar = addressR1C1[0],
            ColumnChar = addressR1C1[2]
          };
        }
      }

      return _referenceInfoR1C1;
    }

    /// <summary>
    /// Reads consecutive letter-plus-number tokens, e.g. "R5C3" gives row "5" and column number 3.
    /// The result is the column name for 3 followed by "5". A repeated token or an unknown leading
    /// letter throws. Input with no matching token, such as a bracketed relative form, leaves the
    /// builder empty and throws.
    /// </summary>
    private string GetSingleReferenceFromR1C1ToA1(string address)
    {
      var matches = _referenceR1C1Regex.Matches(address);
      ReferenceInfoR1C1 referenceInfoR1C1 = this.GetReferenceInfoR1C1();
      string row = null;
      string column = null;
      foreach (Match match in matches)
      {
        string part = match.Value;
        if (part[0] == referenceInfoR1C1.RowChar)
        {
          if (row != null)
          {
            throw new Exception("Row value is specified twice.");
          }

          row = part.Substring(1);
        }
        else if (part[0] == referenceInfoR1C1.ColumnChar)
        {
          if (column != null)
          {
            throw new Exception("Column value is specified twice.");
          }

          column = RangeReference.GetExcelColumnName(int.Parse(part.Substring(1)));
        }
        else
        {
          throw new Exception(string.Format("Unknown row/column identifier in: '{0}', expected '{1}{2}'.", address, referenceInfoR1C1.RowChar, referenceInfoR1C1.ColumnChar));
        }
      }

      StringBuilder sb = new StringBuilder();
      sb.Append(column);
      sb.Append(row);

      if (sb.Length == 0)
      {
        throw new Exception(string.Format("Failed to translate reference: '{0}' using '{1}{2}'.", address, referenceInfoR1C1.RowChar, referenceInfoR1C1.ColumnChar));
      }

      return sb.ToString();
    }

    private void Initialize(AnalysisStartupInfo startupInfo)
    {
      // Stored first, so IsMaintenanceMode and ReadMetaDataDto can see it.
      _startupInfo = startupInfo;

      AnalysisMetaData metaData = new AnalysisMetaData
        {
          EnvironmentId = startupInfo.EnvironmentId,
          SystemId = startupInfo.SystemId,
          AnaylsisId = startupInfo.AnalysisId,
          DocumentToken = startupInfo.DocumentToken
        };

      try
      {
        using (var sheets = NativeWorkbook.GetWorksheets())
        {
          int adminSheetIndex = GetAdminSheetIndex(sheets);
          C<Worksheet> nativeAdminSheet = sheets[adminSheetIndex];
          // An empty A1 means the admin sheet has no stored data yet. The new meta data then goes
          // to AdminDataSheet.Create, and the local is set to null so the finally block does not
          // dispose it.
          if (IsEmptyAdminSheet(nativeAdminSheet))
          {
            _adminSheet = AdminDataSheet.Create(nativeAdminSheet, metaData);
            metaData = null;
          }
          else
          {
            _adminSheet = AdminDataSheet.Deserialize(nativeAdminSheet);
            AnalysisMetaData deserializedMetaData = _adminSheet.MetaData;
            // Stored meta data keeps its content, but the identifiers and token always come from
            // the current startup info.
            deserializedMetaData.EnvironmentId = metaData.EnvironmentId;
            deserializedMetaData.SystemId = metaData.SystemId;
            deserializedMetaData.AnaylsisId = metaData.AnaylsisId;
            deserializedMetaData.DocumentToken = metaData.DocumentToken;
          }
        }
      }
      finally
      {
        Disposer.Dispose(ref metaData);
      }

      // Runs after the admin sheet exists; with no environment id, the default environment from
      // the settings is used.
      if (String.IsNullOrEmpty(_adminSheet.MetaData.EnvironmentId))
      {
        _adminSheet.MetaData.EnvironmentId = SettingsManager.Instance.PccSettings.EnvironmentSettings.GetDefaultEnvironment().EnvironmentId;
      }

      EnvironmentSetting environmentSetting = SettingsManager.Instance.PccSettings.GetEnvironmentSetting(_adminSheet.MetaData.EnvironmentId);
      _client = new AnalysisClient(_adminSheet.MetaData.EnvironmentId, environmentSetting)
        {
          SecurityToken = _adminSheet.MetaData.DocumentToken
        };

      // NOTE: Event handlers doesn't work with inplace excel loading in Excel 2010.
      if (NativeWorkbook.Com.IsInplace == false)
      {
        ConnectEvents(true);
      }

      // Registered after events, but before ValidateVisibleSheetAvailable, which needs
      // _adminSheet.
      _adminSheet.MetaData.CategoryCountChanged += MetaData_CategoryCountChanged;

      ValidateVisibleSheetAvailable();
    }

    /// <summary>
    /// The admin sheet counts as empty when cell (1,1) is null or an empty string; any other value,
    /// including a number, means it holds data.
    /// </summary>
    private static bool IsEmptyAdminSheet(C<Worksheet> adminSheet)
    {
      object cellValue = adminSheet.GetValue(1, 1);
      if (cellValue == null)
      {
        return true;
      }

      string str = cellValue as String;
      if (str != null && str.Length == 0)
      {
        return true;
      }

      return false;
    }

    private void ValidateIntegrity()
    {
      bool corruptedSheetExists = false;
      List<string> errors = new List<string>();
      int count = _dataSheets.Count;
      // Walks backwards so that RemoveAt does not shift sheets not yet visited. Names are
      // therefore listed in reverse order.
      for (int i = count - 1; i >= 0; --i)
      {
        var sheet = _dataSheets[i];
        if (sheet.MemberMetaData.DataRangeReference.IsEmpty)
        {
          corruptedSheetExists = true;
          errors.Add(sheet.MemberMetaData.View.Description);
          _dataSheets.RemoveAt(i);
        }
      }

      // If any data sheet had lost its data range, the workbook is marked unvalidated, the app is
      // notified, and a message listing the removed views is thrown, e.g. "'Sales', 'Costs'".
      if (corruptedSheetExists)
      {
        _isValidated = false;
        _managedApp.NotifyDataSheetValidationCompleted(this);

        string members = string.Join(", ", errors.Select(i => "'" + i + "'"));
        throw new MessageException(SR.DataSheetCorrupted(members));
      }
    }

    private void WorkbookOnSheetActivate(object sh)
    {
      // The activated sheet object is passed to C.Wrap in a using block so it is disposed.
      // Integrity errors go to ExceptionHandler.
      using (C.Wrap(sh))
      {
        ExceptionHandler.Handle(ValidateIntegrity);
      }
    }

    /// <summary>
    /// Private, so the base constructor's call connects only WorkbookWrapper's handler; this one
    /// is connected by Initialize.
    /// </summary>
    private void ConnectEvents(bool connect)
    {
      var workbook = NativeWorkbook.Com;
      if (connect)
      {
        workbook.BeforeSave += Workbook_BeforeSave;
        workbook.SheetChange += Workbook_SheetChange;
        workbook.SheetActivate += WorkbookOnSheetActivate;
      }
      else
      {
        workbook.BeforeSave -= Workbook_BeforeSave;
        workbook.SheetChange -= Workbook_SheetChange;
        workbook.SheetActivate -= WorkbookOnSheetActivate;
      }
    }

    private bool _isIntegrityCompromised;
    private Guid _instanceId;
    private bool _isValidated;
    private AdminDataSheet _adminSheet;
    /// <summary>
    /// Sheet added only to keep one sheet visible; it is deleted once other sheets are visible.
    /// </summary>
    private C<Worksheet> _tempInitialSheet;
    private ManagedExcelApp _managedApp;
    private AnalysisStartupInfo _startupInfo;
    private AnalysisClient _client;
    private bool _isUpdated;
    /// <summary>
    /// Set by Workbook_BeforeSave when Excel saved unsaved changes.
    /// </summary>
    private bool _isSavingInProfitNeeded;
    private bool _isSavingInProfit;
    /// <summary>
    /// Guard flag for Workbook_SheetChange.
    /// </summary>
    private bool _isCheetChanging;
    /// <summary>
    /// Static, so the letters read from the first workbook serve every instance.
    /// </summary>
    private static ReferenceInfoR1C1 _referenceInfoR1C1;
    private DisposableList<ManagedDataSheet> _dataSheets = new DisposableList<ManagedDataSheet>();
    /// <summary>
    /// \G ties each match to the end of the previous one, so only an unbroken run of tokens from
    /// the start of the string is read.
    /// </summary>
    private static Regex _referenceR1C1Regex = new Regex(@"\G\w\d+");

    /// <summary>
    /// Row and column letters of the R1C1 style as Excel reports them.
    /// </summary>
    private class ReferenceInfoR1C1
    {
      public char ColumnChar { get; set; }

      public char RowChar { get; set; }
    }
  }
}
