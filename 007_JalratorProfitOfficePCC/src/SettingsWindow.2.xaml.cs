using Jalrator.Profit.Office.Client;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Jalrator.Profit.Office.Update;
using System;

namespace Jalrator.Profit.Office.PCC
{
    public partial class SettingsWindow
    {
        /// <summary>
        /// Builds the window over the shared settings instance, so edits go straight into that
        /// instance until it is saved or reloaded.
        /// </summary>
        public SettingsWindow()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // DataContext is set before InitializeComponent so the list binding to
            // PccSettings.EnvironmentSettings resolves against the settings instance.
            DataContext = SettingsManager.Instance;
            InitializeComponent();

            TextBlockVersion.Text = new ClientVersion().ToString();

            // Delete stays disabled until a row is selected, because DeleteButton_OnClick needs a
            // selected item.
            DeleteButton.IsEnabled = false;
            CheckForUpdates();
        }

        /// <summary>
        /// Sort direction of the envirionment list.
        /// </summary>
        private ListSortDirection _direction;
        UpdateControl _updateControl = null;

        /// <summary>
        /// Check for updates.
        /// </summary>
        private void CheckForUpdates()
        {
            // Reuses one update control per window, so calling this again does not create a second
            // one.
            if (_updateControl == null)
            {
                _updateControl = new UpdateControl();
            }

            UpdateContentControl.Content = _updateControl;
        }

        /// <summary>
        /// Open the CloudOnline configuration page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://portal.example/pcc");
        }

        /// <summary>
        /// Cancels deleting an envirionment setting.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDialogCancel_OnClick(object sender, RoutedEventArgs e)
        {
            DialogReplacement.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancels deleting an email-excluded address.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDialogEmailCancel_OnClick(object sender, RoutedEventArgs e)
        {
            DialogDeleteEmail.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Removes a given email-excluded address from the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDialogEmailOk_OnClick(object sender, RoutedEventArgs e)
        {
            // Get the address
            string emailAddress = BtnDialogEmailOk.Tag.ToString();

            // An empty tag means no address was chosen, so the dialog is left open and nothing is
            // removed.
            if (string.IsNullOrEmpty(emailAddress))
                return;

            try
            {
                // Try to remove it
                SettingsManager.Instance.PccSettings.OutlookExcludeAddressList.Remove(emailAddress);
            }
            catch (Exception exception)
            {
                // A failed removal is only logged, and the finally block still closes the dialog.
                WriteLog.WriteErrorLog(exception);
            }
            finally
            {
                // Close the confirmation dialog
                DialogDeleteEmail.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Deletes the selected envirionment settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDialogOk_OnClick(object sender, RoutedEventArgs e)
        {
            // The Tag holds the key/value pair that DeleteButton_OnClick stored, and only its key
            // is used to remove the entry.
            var envirionmentSettingsObject = (System.Collections.Generic.KeyValuePair<string, EnvironmentSetting>)(sender as System.Windows.Controls.Button).Tag;
            SettingsManager.Instance.PccSettings.EnvironmentSettings.Remove(envirionmentSettingsObject.Key);
            DialogReplacement.Visibility = Visibility.Collapsed;
            // Removing the entry leaves no selection, so Delete is disabled again until a new row
            // is picked.
            DeleteButton.IsEnabled = false;
        }

        /// <summary>
        /// Save the envirionment settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSaveSettings_OnClick(object sender, RoutedEventArgs e)
        {
            // Stays null only when saving succeeded, and the step after the save checks it.
            Exception exception = null;

            try
            {
                SettingsManager.Instance.Save();
            }
            catch (UnauthorizedAccessException ex)
            {
                exception = ex;

                // Error save settings access denied.
                FriendlyMessageBox.ShowFriendlyMessage(SR.NoRights, ex);
            }
            catch (System.Exception ex)
            {
                // Error save settings.
                exception = ex;
                FriendlyMessageBox.ShowFriendlyMessage(SR.SavingSettingsError, ex);
            }

            if (exception == null)
            {
                try
                {
                    StringBuilder str = new StringBuilder();
                    // The builder is filled and then cleared without being shown, so a successful
                    // save shows no message.
                    str.AppendLine(SR.RebootChangesVisible + Environment.NewLine);

                    str.Clear();
                }
                catch (Exception)
                {
                }
            }

            // The window closes whether or not saving failed, and the error is shown to the user
            // first.
            Close();
        }

        /// <summary>
        /// Cancel the input and reload the settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Reloading discards all unsaved changes made to the shared settings instance before
            // the window closes.
            SettingsManager.Instance.Load();
            Close();
        }

        /// <summary>
        /// Removes the selected envirionment settings from the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (LvEnvironmentSettings.SelectedItem == null)
                return;

            // The list is bound to the settings dictionary, so each item is a key/value pair keyed
            // by environment name.
            var envirionmentSettings = (System.Collections.Generic.KeyValuePair<string, EnvironmentSetting>)LvEnvironmentSettings.SelectedItem;

            var message = SR.ConfirmDeleteEnvironmentBody(envirionmentSettings.Key);
            var title = SR.ConfirmDeleteEnvironmentHeader(envirionmentSettings.Key);

            DialogReplacement.Visibility = Visibility.Visible;
            DialogContent.Text = message;
            // The pair is kept on the OK button so the confirm handler knows which entry to
            // remove.
            BtnDialogOk.Tag = envirionmentSettings;
            DialogTitle.Content = title;
        }

        /// <summary>
        ///  Listview change event; if a row is selected buttons will change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnvironmentSettings_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection returns early without disabling Delete; other handlers disable
            // it instead.
            if (LvEnvironmentSettings.SelectedItems.Count <= 0)
                return;

            DeleteButton.IsEnabled = true;
        }

        /// <summary>
        /// Adds an envirionment when the paste the link in the textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileName_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var fileName = FileName.Text;

            // Any text of 1 to 3 characters is left in the box and not checked. Four characters is
            // the shortest name such as "a.pc" that FileInfo can read.
            if (fileName.Length < 4)
                return;

            FileInfo fileInfo;
            try
            {
                fileInfo = new FileInfo(fileName);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
            {
                // Text that is no path, such as a path in quotes, is dropped like any other name
                // that is no .poci file.
                FileName.Text = null;
                return;
            }

            // Only files with the exact lowercase ".poci" extension are added. Any other extension
            // is dropped without a message.
            if (fileInfo.Extension == ".poci")
            {
                SettingsManager.Instance.AddSettings(FileName.Text);
            }

            // Clearing the text raises this handler again with an empty string, which the length
            // check stops.
            FileName.Text = null;
        }

        /// <summary>
        /// Select a connection file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilePicker_OnClick(object sender, RoutedEventArgs e)
        {
            var openFileDialog =
                new System.Windows.Forms.OpenFileDialog { Filter = "Poci files (*.poci)|*.poci" };

            var result = openFileDialog.ShowDialog();

            switch (result)
            {
                case System.Windows.Forms.DialogResult.OK:
                    string fileName = openFileDialog.FileName;
                    // Setting the text fires FileName_OnTextChanged, which adds the file and
                    // clears the box.
                    FileName.Text = fileName;
                    FileName.ToolTip = fileName;
                    break;
                case System.Windows.Forms.DialogResult.Cancel:
                default:
                    FileName.Text = null;
                    FileName.ToolTip = null;
                    break;
            }
        }

        /// <summary>
        /// sort listview change the direction on two clicks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LvEnvironmentSettings_OnClick(object sender, RoutedEventArgs e)
        {
            // Only clicks on column headers sort the list. Every header sorts by EnvironmentId,
            // whichever column was clicked. The list's view of the bound settings is sorted, so
            // added and deleted environments still show.
            if (e.OriginalSource is GridViewColumnHeader headerClicked)
            {
                var sortDescriptions = LvEnvironmentSettings.Items.SortDescriptions;
                sortDescriptions.Clear();
                // The first click sorts descending, because the field starts out as Ascending.
                if (_direction == ListSortDirection.Ascending)
                {
                    sortDescriptions.Add(new SortDescription("Value.EnvironmentId", ListSortDirection.Descending));
                    _direction = ListSortDirection.Descending;
                }
                else
                {
                    _direction = ListSortDirection.Ascending;
                    sortDescriptions.Add(new SortDescription("Value.EnvironmentId", ListSortDirection.Ascending));
                }
            }
        }

        /// <summary>
        /// The window left button down is used to drag the window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The window is dragged by any left click on an area that does not handle the click
            // itself.
            DragMove();
        }
    }
}
