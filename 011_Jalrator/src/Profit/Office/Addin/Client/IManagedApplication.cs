/*
 * Exposes the active managed item, an opened-item event, and environment settings looked up by
 * string identifier.
 */
using System;
using Jalrator.Profit.Office.Client;
namespace Jalrator.Profit.Office.Addin.Client
{
    public interface IManagedApplication
    {
        event EventHandler ManagedItemOpened;
        IManagedItem ActiveManagedItem { get; }

        EnvironmentSetting GetEnvironmentSettings(string environmentId);
    }
}
