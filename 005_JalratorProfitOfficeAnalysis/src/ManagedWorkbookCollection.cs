/*
 * Tracks the Excel workbooks that carry analysis startup data and reacts to Excel's workbook open,
 * activate, deactivate and before-close events. On open, startup info comes from a startup file
 * derived from the workbook path, or else from a custom document property. With environment
 * settings present, the workbook becomes a ManagedWorkbook that is version-checked, refreshed, and
 * may be published or saved and closed. In Connect mode without settings it is kept only as a
 * disconnected wrapper. Lookups rebuild a case-insensitive name index on each call, and instances
 * must come from Create so that Initialize connects the events that Dispose later disconnects.
 */
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Analysis.Client;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Jalrator.Profit.Office.Analysis
{
  internal partial class ManagedWorkbookCollection : DisposableTracker
  {
    /// <summary>
    /// Private so that instances are only built through Create, which runs Initialize.
    /// </summary>
    private ManagedWorkbookCollection() : base()
    {
    }

    /// <summary>
    /// Reached only when Dispose was skipped; passing false leaves both lists untouched.
    /// </summary>
    ~ManagedWorkbookCollection()
    {
      this.Dispose(disposing: false);
    }

    /// <summary>
    /// Events are disconnected before the lists are released. The finalizer path only signals
    /// through Debug.Fail, which has effect in debug builds alone.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if (disposing)
      {
        this.ConnectEvents(subscribe: false);
        Disposer.Dispose(ref _managedWorkbooks);
        Disposer.Dispose(ref _disconnectedWorkbooks);
      }
      else
      {
        Debug.Fail("Object was not disposed before finalizer call!");
      }
    }

    public bool Contains(string id)
    {
      // Linear scan comparing AnaylsisId case-insensitively against the id; an empty collection
      // yields false.
      return _managedWorkbooks.FirstOrDefault(i => StringExtensions.EqualsAnyCase(i.MetaData.AnaylsisId, id)) != null;
    }

    /// <summary>
    /// If Initialize throws, the half-built instance is disposed before the exception is rethrown,
    /// so a failed creation never reaches the finalizer's Debug.Fail.
    /// </summary>
    public static ManagedWorkbookCollection Create(ManagedExcelApp managedApp)
    {
      ManagedWorkbookCollection instance = new ManagedWorkbookCollection();
      try
      {
        instance.Initialize(managedApp);
      }
      catch
      {
        instance.Dispose();
        throw;
      }

      return instance;
    }

    public bool IsDisconnectedWorkbook(C<Workbook> nativeWorkbook)
    {
      WorkbookWrapper workbookWrapper;
      return TryGetDisconnectedWorkbook(nativeWorkbook, out workbookWrapper);
    }

    /// <summary>
    /// Does nothing while a path is recorded. Otherwise it records the active workbook's full path
    /// so the open and activate event handlers skip it, then runs open handling directly.
    /// Activation runs only when open handling returned true, which is every case except protected
    /// view.
    /// </summary>
    public void ValidateInitialWorkbook()
    {
      if (_initialWorkbookFilePath == null)
      {
        // ActiveWorkbook can be absent when no workbook is open, hence the Com null check.
        using (C<Workbook> nativeWorkbook = _managedApp.NativeExcel.ActiveWorkbook.Wrap())
        {
          if (nativeWorkbook.Com != null)
          {
            _initialWorkbookFilePath = nativeWorkbook.Com.FullName;
            if (this.HandleWorkbookOpen(nativeWorkbook))
            {
              this.HandleWorkbookActivate(nativeWorkbook);
            }
          }
        }
      }
    }

    public WorkbookWrapper ActiveDisconnectedWorkbook
    {
      get
      {
        return _activeDisconnectedWorkbook;
      }

      private set
      {
        _activeDisconnectedWorkbook = value;
      }
    }

    /// <summary>
    /// Set on every activation; cleared by OnWorkbookClosed when that workbook closes.
    /// </summary>
    public ManagedWorkbook ActiveManagedWoorkbook
    {
      get
      {
        return _activeManagedWoorkbook;
      }

      private set
      {
        _activeManagedWoorkbook = value;
      }
    }

    public int Count
    {
      get
      {
        return _managedWorkbooks.Count;
      }
    }

    /// <summary>
    /// True only while HandleWorkbookOpen runs; its finally resets it even after a failure.
    /// </summary>
    public bool IsOpeningWorkbook
    {
      get { return _isOpeningWorkbook; }
    }

    /// <summary>
    /// Reconciles both lists with the names Excel currently reports, compared case-insensitively.
    /// Both loops run backwards so RemoveAt does not skip the following entry. Managed entries go
    /// through OnWorkbookClosed (lock release, WorkbookClosed event) before removal; disconnected
    /// entries are simply removed.
    /// </summary>
    internal void ValidateClosedWorkbooks()
    {
      HashSet<string> openedWorkbookNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      using (DisposableList<C<Workbook>> nativeWorkbooks = _managedApp.GetWorkbooks())
      {
        // Only the names are kept; the COM wrappers are disposed when the using block ends.
        openedWorkbookNames.AddRange(nativeWorkbooks.Select(i => i.Com.Name));
      }

      for (int index = _managedWorkbooks.Count - 1; index >= 0; index--)
      {
        var managedWorkbook = _managedWorkbooks[index];
        if (!openedWorkbookNames.Contains(managedWorkbook.Name))
        {
          OnWorkbookClosed(managedWorkbook);
          _managedWorkbooks.RemoveAt(index);
        }
      }

      for (int index = _disconnectedWorkbooks.Count - 1; index >= 0; index--)
      {
        if (!openedWorkbookNames.Contains(_disconnectedWorkbooks[index].Name))
        {
          _disconnectedWorkbooks.RemoveAt(index);
        }
      }
    }

    /// <summary>
    /// Each Excel event handler wraps the native object for the duration of the call and routes
    /// exceptions through ExceptionHandler.Handle. The workbook recorded by ValidateInitialWorkbook
    /// is skipped because that method already handles it.
    /// </summary>
    private void ExcelApp_WorkbookActivate(Workbook nativeWorkbook)
    {
      using (C<Workbook> wrapped = nativeWorkbook.Wrap())
      {
        if (!IsInitialWorkbook(wrapped))
        {
          C<Workbook> localWorkbook = wrapped;
          ExceptionHandler.Handle(() => HandleWorkbookActivate(localWorkbook));
        }
      }
    }

    private void ExcelApp_WorkbookBeforeClose(Workbook nativeWorkbook, ref bool cancel)
    {
      using (C<Workbook> wrapped = nativeWorkbook.Wrap())
      {
        C<Workbook> localWorkbook = wrapped;
        bool setCancel = false;
        // Excel's cancel flag is only ever raised here, never lowered, and only when Handle
        // returns true and the handler asked for cancellation.
        if (ExceptionHandler.Handle(() => HandleWorkbookBeforeClose(localWorkbook, ref setCancel)) && setCancel)
        {
          cancel = true;
        }
      }
    }

    private void ExcelApp_WorkbookDeactivate(Workbook nativeWorkbook)
    {
      using (C<Workbook> wrapped = nativeWorkbook.Wrap())
      {
        C<Workbook> localWorkbook = wrapped;
        ExceptionHandler.Handle(() => HandleWorkbookDeactivate(localWorkbook));
      }
    }

    /// <summary>
    /// False once the recorded path has been cleared by an activation.
    /// </summary>
    private bool IsInitialWorkbook(C<Workbook> workbook)
    {
      return _initialWorkbookFilePath != null && workbook.Com.FullName.EqualsAnyCase(_initialWorkbookFilePath);
    }

    private void ExcelApp_WorkbookOpen(Workbook nativeWorkbook)
    {
      using (C<Workbook> wrapped = nativeWorkbook.Wrap())
      {
        if (!IsInitialWorkbook(wrapped))
        {
          C<Workbook> localWorkbook = wrapped;
          ExceptionHandler.Handle(() => HandleWorkbookOpen(localWorkbook));
        }
      }
    }

    /// <summary>
    /// After raising the event it drops entries whose COM object is no longer valid, iterating over
    /// a ToArray copy so removal during the loop is allowed. Clearing the initial path ends the
    /// skipping in the open and activate handlers.
    /// </summary>
    private void OnWorkbookActivate(C<Workbook> nativeWorkbook, ManagedWorkbook managedWorkbook)
    {
      if (WorkbookActivated != null)
      {
        WorkbookActivated(this, new ManagedWorkbookEventArgs(nativeWorkbook, managedWorkbook));
      }

      foreach (var item in _managedWorkbooks.ToArray())
      {
        if (!item.IsValidComObject())
        {
          _managedWorkbooks.Remove(item);
        }
      }

      _initialWorkbookFilePath = null;
    }

    /// <summary>
    /// Unmanaged workbooks, and workbooks being saved in Profit, always close. Otherwise
    /// subscribers get the first chance to cancel. An interactive, maintenance-mode workbook that
    /// still needs saving then prompts Yes/No/Cancel: Yes cancels this close and queues the save,
    /// No lets it close, and Cancel stops the close.
    /// </summary>
    private void OnWorkbookBeforeClose(C<Workbook> nativeWorkbook, ManagedWorkbook managedWorkbook, out bool cancel)
    {
      if (managedWorkbook == null || managedWorkbook.IsSavingInProfit)
      {
        cancel = false;
      }
      else
      {
        if (WorkbookClosing != null)
        {
          ManagedWorkbookCancelEventArgs args = new ManagedWorkbookCancelEventArgs(nativeWorkbook, managedWorkbook);
          WorkbookClosing(this, args);
          cancel = args.Cancel;
        }
        else
        {
          cancel = false;
        }

        if (managedWorkbook.IsSavingInProfitNeeded && managedWorkbook.IsMaintenanceMode && !managedWorkbook.StartupInfo.IsUnattended && !cancel)
        {
          string message = SR.ConfirmExitWihtoutSaving(managedWorkbook.Name);
          MessageBoxResult result = MessageBoxHelper.Show(message, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
          if (result == MessageBoxResult.Yes)
          {
            cancel = true;
            // Queued on the dispatcher so the save runs after the BeforeClose handler has returned
            // to Excel.
            Dispatcher.CurrentDispatcher.InvokeAsync(() => ExceptionHandler.Handle(() => Globals.ThisAddIn.Commands.SaveInProfitWithSensitiveData.Execute()));
          }
          else
          {
            cancel = result == MessageBoxResult.Cancel;
          }
        }
        else
        {
          cancel = false;
        }
      }
    }

    /// <summary>
    /// The lock release runs first and its errors are handled, so the active reference is still
    /// cleared and the event still raised. The event carries only the name; the caller removes the
    /// entry from the list.
    /// </summary>
    private void OnWorkbookClosed(ManagedWorkbook workbook)
    {
      // try to release lock
      ExceptionHandler.Handle(() => ValidateReleaseLock(workbook));

      if (_activeManagedWoorkbook == workbook)
      {
        _activeManagedWoorkbook = null;
      }

      if (WorkbookClosed != null)
      {
        WorkbookClosed(this, new WorkbookClosedEventArgs(workbook.Name));
      }
    }

    private void OnWorkbookDeactivate(C<Workbook> nativeWorkbook, ManagedWorkbook managedWorkbook)
    {
      if (WorkbookDeactivated != null)
      {
        WorkbookDeactivated(this, new ManagedWorkbookEventArgs(nativeWorkbook, managedWorkbook));
      }
    }

    /// <summary>
    /// Generated workbooks, or any open with Shift held, only get remote metadata validation.
    /// Others refresh all sheets and run the after-startup macro. Then Publish mode runs the
    /// publish macro, an unattended run stores its startup info back and saves, and an interactive
    /// run checks its edit lock.
    /// </summary>
    private void OnWorkbookOpen(C<Workbook> nativeWorkbook, ManagedWorkbook managedWorkbook)
    {
      if (WorkbookOpened != null)
      {
        WorkbookOpened(this, new ManagedWorkbookEventArgs(nativeWorkbook, managedWorkbook));
      }

      AnalysisStartupInfo startupInfo = managedWorkbook.StartupInfo;
      if (startupInfo == null)
      {
        Debug.Fail("ManagedWorkbook.StartupInfo should not be null.");
        return;
      }

      try
      {
        // generated analysis = dataset connection has been refreshed
        if (startupInfo.IsGenerated || WinApi.IsShiftKeyDown)
        {
          _managedApp.ExecuteProgressTask(i => AnalysisMetaDataValidator.ValidateRemote(i, managedWorkbook));
        }
        else
        {
          // The command handles its own errors; a failed refresh must still fail the unattended run.
          if (!Globals.ThisAddIn.Commands.UpdateAllSheets.Execute(managedWorkbook) && startupInfo.IsUnattended)
          {
            // This propagates through HandleAnalysisWorkbookOpen into HandleWorkbookOpen's inner
            // catch, which releases the lock and writes a failed result file.
            throw new Exception("Refreshing the analysis failed.");
          }
          managedWorkbook.TryExecuteMacro(AnalysisClientConstants.MacroNameAfterStartup);
        }

        if (startupInfo.StartupMode == AnalysisStartupMode.Publish)
        {
          managedWorkbook.TryExecuteMacro(AnalysisClientConstants.MacroNamePublish);
        }
        else if (startupInfo.IsUnattended)
        {
          // Rewrites the property that HandleWorkbookOpen reads on the next open. With IsGenerated
          // true and IsUnattended false, that later open is interactive and takes the
          // remote-validation branch instead of a refresh.
          using (OfficeDocumentPropertiesVsto properties = new OfficeDocumentPropertiesVsto(nativeWorkbook.Com.CustomDocumentProperties))
          {
            DistributedAnalysisInfoClient distributedAnalysisInfo = new DistributedAnalysisInfoClient(startupInfo);
            distributedAnalysisInfo.IsUnattended = false;
            distributedAnalysisInfo.IsGenerated = true;
            properties[OfficeConstants.PropertyNameAnalysisInfo] = distributedAnalysisInfo.GetDataBase64();
          }

          managedWorkbook.SaveIfNeeded();
        }
        else
        {
          ValidateEditMode(managedWorkbook);
        }
      }
      finally
      {
        if (startupInfo.IsUnattended)
        {
          // In the finally so that an unattended workbook is closed without saving even when
          // refresh or publish threw; close errors are ignored.
          ExceptionHandler.Ignore(() => managedWorkbook.Close(saveChanges: false));
        }
      }
    }

    private WorkbookWrapper GetDisconnectedWorkbookOrNull(C<Workbook> nativeWorkbook)
    {
      WorkbookWrapper workbook;
      if (TryGetDisconnectedWorkbook(nativeWorkbook, out workbook))
      {
        return workbook;
      }

      return null;
    }

    private ManagedWorkbook GetManagedWorkbookOrNull(C<Workbook> nativeWorkbook)
    {
      ManagedWorkbook workbook;
      if (TryGetManagedWorkbook(nativeWorkbook, out workbook))
      {
        return workbook;
      }

      return null;
    }

    /// <summary>
    /// A new dictionary keyed by Name, ignoring case, is built on every call. Two entries whose
    /// names differ only by case make Dictionary.Add throw ArgumentException.
    /// </summary>
    private Dictionary<string, T> GetWorkbookIndex<T>(IEnumerable<T> workbooks)
      where T : WorkbookWrapper
    {
      Dictionary<string, T> managedWorkbooks = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
      foreach (var item in workbooks)
      {
        managedWorkbooks.Add(item.Name, item);
      }

      return managedWorkbooks;
    }

    /// <summary>
    /// The workbook is added to the list before OnWorkbookOpen, so lookups made during the open
    /// event and macros find it.
    /// </summary>
    private void HandleAnalysisWorkbookOpen(C<Workbook> nativeWorkbook, AnalysisStartupInfo startupInfo)
    {
      using (ExcelTask.Create())
      {
        ManagedWorkbook workbook = ManagedWorkbook.Create(_managedApp, nativeWorkbook, startupInfo);
        _managedWorkbooks.Add(workbook);
        _managedApp.ValidateIsInteractive(workbook);
        OnWorkbookOpen(workbook.NativeWorkbook, workbook);
      }
    }

    /// <summary>
    /// Stale entries are pruned first, so the lookups below run against workbooks that are still
    /// open. Either active reference may end up null.
    /// </summary>
    private void HandleWorkbookActivate(C<Workbook> nativeWorkbook)
    {
      ValidateClosedWorkbooks();

      ManagedWorkbook managedWorkbook = GetManagedWorkbookOrNull(nativeWorkbook);
      ActiveManagedWoorkbook = managedWorkbook;
      ActiveDisconnectedWorkbook = GetDisconnectedWorkbookOrNull(nativeWorkbook);
      _managedApp.ValidateIsInteractive(managedWorkbook);
      this.OnWorkbookActivate(nativeWorkbook, managedWorkbook);
    }

    private void HandleWorkbookBeforeClose(C<Workbook> nativeWorkbook, ref bool cancel)
    {
      bool setCancel;
      OnWorkbookBeforeClose(nativeWorkbook, GetManagedWorkbookOrNull(nativeWorkbook), out setCancel);
      if (setCancel)
      {
        cancel = true;
      }
    }

    /// <summary>
    /// With Excel reporting exactly one workbook, the deactivated entry is treated as closed and
    /// removed here rather than being left for ValidateClosedWorkbooks. Managed entries also get
    /// OnWorkbookClosed first.
    /// </summary>
    private void HandleWorkbookDeactivate(C<Workbook> nativeWorkbook)
    {
      ManagedWorkbook workbook;
      if (TryGetManagedWorkbook(nativeWorkbook, out workbook))
      {
        OnWorkbookDeactivate(nativeWorkbook, workbook);

        if (_managedApp.GetWorkbookCount() == 1)
        {
          OnWorkbookClosed(workbook);
          _managedWorkbooks.Remove(workbook);
        }
      }
      else
      {
        WorkbookWrapper workbookWrapper;
        if (TryGetDisconnectedWorkbook(nativeWorkbook, out workbookWrapper))
        {
          // remove only reference to last open sheet (MultiSheets)
          if (_managedApp.GetWorkbookCount() == 1)
          {
            _disconnectedWorkbooks.Remove(workbookWrapper);
          }
        }
      }
    }

    /// <summary>
    /// Returns false only in protected view, which tells ValidateInitialWorkbook to skip
    /// activation; every other path returns true, even after a handled failure. A startup file
    /// takes precedence over the document property, and each source is deleted or removed once
    /// read, so it applies to a single open.
    /// </summary>
    private bool HandleWorkbookOpen(C<Workbook> nativeWorkbook)
    {
      if (_managedApp.IsInProtectedView)
      {
        return false;
      }

      try
      {
        _isOpeningWorkbook = true;

        String workbookFullName = nativeWorkbook.Com.FullName;
        String startupFilePath = AnalysisStartupInfo.GetStartupFilePath(workbookFullName);
        AnalysisStartupInfo startupInfo = null;

        // startup file
        if (File.Exists(startupFilePath))
        {
          startupInfo = AnalysisStartupInfo.Load(startupFilePath);

          _managedApp.IsInteractive = !startupInfo.IsUnattended;
          DebugHelper.DeleteFile(startupFilePath);
        }
        // generated file
        else
        {
          using (OfficeDocumentPropertiesVsto properties = new OfficeDocumentPropertiesVsto(nativeWorkbook.Com.CustomDocumentProperties))
          {
            String startupInfoBase64 = properties[OfficeConstants.PropertyNameAnalysisInfo];
            if (!String.IsNullOrEmpty(startupInfoBase64))
            {
              DistributedAnalysisInfoClient distributedAnalysisInfo = new DistributedAnalysisInfoClient(startupInfoBase64);
              startupInfo = distributedAnalysisInfo.CreateStartupInfo();
              _managedApp.IsInteractive = !startupInfo.IsUnattended;

              properties.RemoveProperty(OfficeConstants.PropertyNameAnalysisInfo);
            }
          }
        }

        if (startupInfo != null)
        {
          Exception exception = null;
          bool needsLock = false;

          try
          {
            // needsLock is set before ValidateVersion, so a failed version check also triggers the
            // lock release in the catch.
            if (PccHelper.HasEnvironmentSettings(startupInfo.EnvironmentId))
            {
              needsLock = true;
              this.ValidateVersion(nativeWorkbook, startupInfo);
              this.HandleAnalysisWorkbookOpen(nativeWorkbook, startupInfo);
            }
            else
            {
              // workbook has been opened from disconnected environment
              switch (startupInfo.StartupMode)
              {
                // A missing environment configuration is tolerated only in Connect mode; Publish,
                // Edit and unknown modes throw into the catch below.
                case AnalysisStartupMode.Connect:
                  _disconnectedWorkbooks.Add(new WorkbookWrapper(nativeWorkbook, startupInfo.EnvironmentId));
                  break;
                case AnalysisStartupMode.Publish:
                  throw new Exception(String.Format("PCC configuration not found for environment '{0}'.", startupInfo.EnvironmentId));
                case AnalysisStartupMode.Edit:
                  throw new ApplicationException(SR.DisconnectedWorkbookEditModeError(startupInfo.EnvironmentId));
                default:
                  throw new Exception("Unknown startup mode: " + startupInfo.StartupMode.ToString());
              }
            }
          }
          catch (Exception ex)
          {
            exception = ex;
            ExceptionHandler.HandleException(ex);

            if (needsLock)
            {
              ExceptionHandler.Ignore(() => ValidateReleaseLock(startupInfo));
            }
          }

          // Only unattended runs in a configured environment write a ProcessResult file, either
          // success or the caught exception, at a path derived from the workbook's full name.
          if (needsLock && startupInfo.IsUnattended)
          {
            ProcessResult result = exception != null ? ProcessResult.FromException(exception) : new ProcessResult() { Success = true };
            String resultFilePath = ProcessResult.GetResultFilePath(workbookFullName);
            result.Save(resultFilePath);
          }
        }
      }
      catch(Exception exception)
      {
        ExceptionHandler.HandleException(exception);
      }
      finally
      {
        _isOpeningWorkbook = false;
      }
      return true;
    }

    private void Initialize(ManagedExcelApp managedApp)
    {
      _managedApp = managedApp;
      ConnectEvents(subscribe: true);
    }

    /// <summary>
    /// Matches on the workbook's Name, not its full path, through an index rebuilt for each lookup.
    /// </summary>
    private bool TryGetDisconnectedWorkbook(C<Workbook> nativeWorkbook, out WorkbookWrapper workbookWrapper)
    {
      Dictionary<string, WorkbookWrapper> disconnectedWorkbooks = this.GetWorkbookIndex(_disconnectedWorkbooks);
      return disconnectedWorkbooks.TryGetValue(nativeWorkbook.Com.Name, out workbookWrapper);
    }

    private bool TryGetManagedWorkbook(C<Workbook> nativeWorkbook, out ManagedWorkbook managedWorkbook)
    {
      Dictionary<string, ManagedWorkbook> managedWorkbooks = this.GetWorkbookIndex(_managedWorkbooks);
      return managedWorkbooks.TryGetValue(nativeWorkbook.Com.Name, out managedWorkbook);
    }

    /// <summary>
    /// Applies only to interactive Edit mode. When the server reports no valid lock, it warns and
    /// downgrades the mode to Connect, which also makes ValidateReleaseLock skip the release later.
    /// If the lock check throws, the mode stays unchanged.
    /// </summary>
    private void ValidateEditMode(ManagedWorkbook workbook)
    {
      AnalysisStartupInfo startupInfo = workbook.StartupInfo;
      if (startupInfo.IsUnattended || startupInfo.StartupMode != AnalysisStartupMode.Edit)
      {
        return;
      }

      try
      {
        if (!workbook.Client.HasValidLock(workbook.StartupInfo.AnalysisId))
        {
          MessageBoxHelper.ShowWarning(SR.CanNotSaveDueToInvalidLock);
          workbook.StartupInfo.StartupMode = AnalysisStartupMode.Connect;
        }
      }
      catch(Exception exception)
      {
        ExceptionHandler.HandleException(exception);
      }
    }

    /// <summary>
    /// Skipped while a save in Profit is running.
    /// </summary>
    private void ValidateReleaseLock(ManagedWorkbook workbook)
    {
      if (!workbook.IsSavingInProfit)
      {
        ValidateReleaseLock(workbook.StartupInfo);
      }
    }

    /// <summary>
    /// Only interactive Edit mode holds an edit lock. The client is built from the environment
    /// settings and authenticated with the document token.
    /// </summary>
    private void ValidateReleaseLock(AnalysisStartupInfo startupInfo)
    {
      if (startupInfo.StartupMode == AnalysisStartupMode.Edit && !startupInfo.IsUnattended)
      {
        AnalysisClient analysisClient = new AnalysisClient(startupInfo.EnvironmentId, PccHelper.GetEnvironmentSettings(startupInfo.EnvironmentId))
        {
          SecurityToken = startupInfo.DocumentToken
        };

        analysisClient.ReleaseEditLock(startupInfo.AnalysisId);
      }
    }

    /// <summary>
    /// On any failure the workbook is closed without saving before the exception is rethrown to
    /// HandleWorkbookOpen.
    /// </summary>
    private void ValidateVersion(C<Workbook> nativeWorkbook, AnalysisStartupInfo startupInfo)
    {
      try
      {
        using (OSCClient osc = new OSCClient(PccHelper.GetEnvironmentSettings(startupInfo.EnvironmentId)))
        {
          osc.ValidateVersion(VersionValidation.ContextIdAnalysisAddin, startupInfo.IsUnattended);
        }
      }
      catch
      {
        nativeWorkbook.Com.Close(false);
        throw;
      }
    }

    public event EventHandler<ManagedWorkbookEventArgs> WorkbookActivated;
    public event EventHandler<ManagedWorkbookCancelEventArgs> WorkbookClosing;
    public event EventHandler<WorkbookClosedEventArgs> WorkbookClosed;
    public event EventHandler<ManagedWorkbookEventArgs> WorkbookDeactivated;
    public event EventHandler<ManagedWorkbookEventArgs> WorkbookOpened;

    private ManagedExcelApp _managedApp;
    /// <summary>
    /// Both lists are owned by this instance and disposed in Dispose.
    /// </summary>
    private DisposableList<ManagedWorkbook> _managedWorkbooks = new DisposableList<ManagedWorkbook>();
    private DisposableList<WorkbookWrapper> _disconnectedWorkbooks = new DisposableList<WorkbookWrapper>();
    private ManagedWorkbook _activeManagedWoorkbook;
    private WorkbookWrapper _activeDisconnectedWorkbook;
    private bool _isOpeningWorkbook;
    /// <summary>
    /// Set by ValidateInitialWorkbook and cleared by every activation.
    /// </summary>
    private string _initialWorkbookFilePath;
  }
}
