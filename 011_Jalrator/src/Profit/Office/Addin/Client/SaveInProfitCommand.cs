/*
 * Saves the active item, uploads the file to the environment chosen by the ribbon button's Tag,
 * and opens the save page in the browser with the returned file id. BaseAppCommand.Execute runs
 * this method and handles any exception it throws.
 */
using System;
using System.Windows.Forms;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Client.Insite;
using Microsoft.Office.Tools.Ribbon;

namespace Jalrator.Profit.Office.Addin.Client;

/// <summary>
/// Save in PROFIT.
/// </summary>
public class SaveInProfitCommand : BaseAppCommand
{
    /// <summary>
    /// Executes an command asynchronously.
    /// </summary>
    public override void ExecuteInner(object parameter, IProgress<int> progress)
    {
        progress.Report(10);
        // A null or empty path ends the command quietly after only 10 percent progress.
        string filePath = ExceptionHandler.HandleResult(() => AppCommands.ManagedApplication.ActiveManagedItem.Save());
        if (string.IsNullOrEmpty(filePath))
        {
            return;
        }
        string tag = null;
        // When the parameter is not a RibbonButton, or its Tag is null, tag stays null and is
        // passed on as it is.
        if (parameter is RibbonButton ribbonButton && ribbonButton.Tag != null)
        {
            tag = ribbonButton.Tag.ToString();
        }
        progress.Report(26);
        EnvironmentSetting environmentSettings = AppCommands.ManagedApplication.GetEnvironmentSettings(tag);
        progress.Report(51);
        string fileId = "";
        try
        {
            // No document token is passed here, unlike the uploads in ProfitSaveFunctions.
            fileId = ProfitFileService.UploadFile(filePath, environmentSettings);
        }
        catch (Exception innerException)
        {
            throw new ApplicationException(SR.FileUploadFailed, innerException);
        }
        progress.Report(76);
        try
        {
            Browser.OpenSaveFilePage(environmentSettings, fileId);
        }
        catch (Exception innerException)
        {
            throw new ApplicationException(SR.OpenBrowserFailed, innerException);
        }
        progress.Report(100);
        // BaseAppCommand's finally block also reports 0, so the progress resets twice on success.
        progress.Report(0);
    }
}
