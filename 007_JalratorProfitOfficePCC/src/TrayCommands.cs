using System;
using System.IO;
using System.Windows.Forms;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.PCC
{
    /// <summary>
    /// The commands PCC runs from its tray menu, the tray icon and the command line.
    /// </summary>
    internal static class TrayCommands
    {
        public static readonly ITrayCommand OpenSettingsWindow = new TrayCommand(parameter => true, parameter => ShowSettingsWindow(false));

        /// <summary>
        /// The update panel asks the environments' servers, so it needs at least one environment.
        /// </summary>
        public static readonly ITrayCommand OpenUpdateTab = new TrayCommand(parameter => SettingsManager.Instance.PccSettings.EnvironmentSettings.Count > 0, parameter => ShowSettingsWindow(true));

        public static readonly ITrayCommand Exit = new TrayCommand(parameter => true, parameter => Application.Exit());

        public static readonly ITrayCommand OpenFiscalReport = new TrayCommand(parameter => true, parameter => StartFiscalReport((string)parameter));

        public static readonly ITrayCommand ConvertToPdf = new TrayCommand(parameter => true, parameter => ConvertWordToPdf((string)parameter));

        /// <summary>
        /// Raises CanExecuteChanged on every command, so the menu items follow the settings.
        /// </summary>
        public static void ReValidateCanExecuteCommands(object parameter)
        {
            foreach (var command in new[] { OpenSettingsWindow, OpenUpdateTab, Exit, OpenFiscalReport, ConvertToPdf })
            {
                ((TrayCommand)command).RaiseCanExecuteChanged(parameter);
            }
        }

        /// <summary>
        /// The update panel sits on the main tab of the settings window.
        /// </summary>
        private static void ShowSettingsWindow(bool updateTab)
        {
            var settingsWindow = new SettingsWindow();

            if (updateTab)
            {
                settingsWindow.TcMain.SelectedItem = settingsWindow.TiMain;
            }

            settingsWindow.Show();
        }

        /// <summary>
        /// A .ptaxrep file is a Word document that opens as a fiscal report.
        /// </summary>
        private static void StartFiscalReport(string file)
        {
            if (!File.Exists(file))
            {
                FriendlyMessageBox.ShowFriendlyMessage(SR.NoReportFound);
                return;
            }

            FiscalReport.StartFiscalReport(file);
        }

        /// <summary>
        /// A .cvpdf file is a Word document; its PDF is saved beside it.
        /// </summary>
        private static void ConvertWordToPdf(string file)
        {
            if (!File.Exists(file))
            {
                FriendlyMessageBox.ShowFriendlyMessage(SR.NoConvertableFileFound);
                return;
            }

            try
            {
                using (var fileConverter = new FileConverter())
                {
                    fileConverter.ConvertWordToPdf(file, Path.ChangeExtension(file, ".pdf"));
                }
            }
            catch (Exception ex)
            {
                WriteLog.WriteErrorLog(ex);
                FriendlyMessageBox.ShowFriendlyMessage(SR.CantConvertFile, ex);
            }
        }
    }

    /// <summary>
    /// A tray command made of two delegates; Execute runs only when CanExecute is true.
    /// </summary>
    internal class TrayCommand : ITrayCommand
    {
        private readonly Func<object, bool> _canExecute;
        private readonly Action<object> _execute;

        public TrayCommand(Func<object, bool> canExecute, Action<object> execute)
        {
            _canExecute = canExecute;
            _execute = execute;
        }

        public event EventHandler<CanExecuteChangedEventArgs> CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(parameter);
            }
        }

        internal void RaiseCanExecuteChanged(object parameter)
        {
            CanExecuteChanged?.Invoke(this, new CanExecuteChangedEventArgs(CanExecute(parameter)));
        }
    }
}
