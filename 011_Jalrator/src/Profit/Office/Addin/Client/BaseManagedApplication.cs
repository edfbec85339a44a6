/*
 * Abstract base for a managed application that supplies the standard dispose pattern, a settings
 * lookup whose failures are reported instead of thrown, and a protected raiser of
 * ManagedItemOpened for subclasses.
 */
using System;
using Jalrator.Profit.Office.Client;

namespace Jalrator.Profit.Office.Addin.Client
{
    public abstract class BaseManagedApplication : IManagedApplication
    {
        protected abstract void Dispose(bool disposing);

        public abstract IManagedItem ActiveManagedItem { get; }

        public event EventHandler ManagedItemOpened;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~BaseManagedApplication()
        {
            Dispose(false);
        }

        public EnvironmentSetting GetEnvironmentSettings(string environmentId)
        {
            // If the lookup throws, ExceptionHandler logs it, shows it to the user and the method
            // returns null.
            return ExceptionHandler.HandleResult(() => SettingsManager.Instance.PccSettings.GetEnvironmentSetting(environmentId));
        }

        protected virtual void OnManagedItemOpened(IManagedItem item, EventArgs e)
        {
            // The opened item, not this application, is passed as the sender.
            ManagedItemOpened?.Invoke(item, e);
        }
    }
}
