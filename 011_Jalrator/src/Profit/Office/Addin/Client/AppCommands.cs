namespace Jalrator.Profit.Office.Addin.Client;

/// <summary>
/// Provides actions that can be performed by the user in the Ribbon.
/// </summary>
public class AppCommands
{
    /// <summary>
    /// A cached reference to the application for internal use.
    /// </summary>
    private static IManagedApplication _managedApplication;

    /// <summary>
    /// The save in PROFIT command.
    /// </summary>
    public static SaveInProfitCommand SaveInProfitCommand = new SaveInProfitCommand();

    /// <summary>
    /// The update in PROFIT command.
    /// </summary>
    public static UpdateInProfitCommand UpdateInProfitCommand = new UpdateInProfitCommand();

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Jalrator.Profit.Office.Addin.Client.AppCommands" /> class.
    /// </summary>
    public AppCommands(IManagedApplication managedApplication)
    {
        // The reference is static, so every instance overwrites it and the most recently
        // constructed application wins.
        _managedApplication = managedApplication;
    }

    /// <summary>
    /// Gets the managed application.
    /// </summary>
    public static IManagedApplication ManagedApplication => _managedApplication;
}
