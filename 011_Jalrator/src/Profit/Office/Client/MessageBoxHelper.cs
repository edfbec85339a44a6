/*
 * Wraps the WPF MessageBox in fixed combinations of buttons and icons. Every public method goes
 * through Show, which closes the splash screen first and uses the process title as the caption.
 * The Confirm methods turn the pressed button into a bool that is true only for OK or Yes. Unless
 * the caller asks otherwise, the default button is the negative answer.
 */
using System.Windows;

namespace Jalrator.Profit.Office.Client
{
    public static class MessageBoxHelper
    {
        public static bool ConfirmOkCancel(string text, bool defaultIsOk = false)
        {
            // With the default argument of false, Cancel is the preselected button.
            MessageBoxResult defaultResult = defaultIsOk ? MessageBoxResult.OK : MessageBoxResult.Cancel;
            return Show(text, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, defaultResult) == MessageBoxResult.OK;
        }

        public static bool ConfirmWarningOkCancel(string text, bool defaultIsOk = false)
        {
            MessageBoxResult defaultResult = defaultIsOk ? MessageBoxResult.OK : MessageBoxResult.Cancel;
            return Show(text, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, defaultResult) == MessageBoxResult.OK;
        }

        public static bool ConfirmWarningYesNo(string text, bool defaultIsYes = false)
        {
            MessageBoxResult defaultResult = defaultIsYes ? MessageBoxResult.Yes : MessageBoxResult.No;
            return Show(text, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, defaultResult) == MessageBoxResult.Yes;
        }

        public static bool ConfirmYesNo(string text, bool defaultIsYes = false)
        {
            MessageBoxResult defaultResult = defaultIsYes ? MessageBoxResult.Yes : MessageBoxResult.No;
            return Show(text, MessageBoxButton.YesNo, MessageBoxImage.Asterisk, defaultResult) == MessageBoxResult.Yes;
        }

        public static bool? ConfirmYesNoCancel(string text, bool defaultIsYes = false)
        {
            MessageBoxResult defaultResult = defaultIsYes ? MessageBoxResult.Yes : MessageBoxResult.No;
            MessageBoxResult result = Show(text, MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk, defaultResult);
            // Yes maps to true and No maps to false. Cancel, and any other result, maps to null.
            switch (result)
            {
                case MessageBoxResult.Yes:
                    return true;
                case MessageBoxResult.No:
                    return false;
                default:
                    return null;
            }
        }

        public static MessageBoxResult Show(string text, MessageBoxButton button, MessageBoxImage image,
            MessageBoxResult defaultResult)
        {
            // The splash screen is closed before each message box is shown.
            UI.SplashScreenHelper.Close();
            return System.Windows.MessageBox.Show(text, ProcessHelper.GetProcessTitle(), button, image, defaultResult);
        }

        public static void ShowError(string text)
        {
            Show(text, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }

        public static void ShowInfo(string text)
        {
            Show(text, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
        }

        public static void ShowWarning(string text)
        {
            Show(text, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
        }
    }
}
