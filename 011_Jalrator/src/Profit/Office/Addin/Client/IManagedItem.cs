/*
 * Describes an open item with settings, full name, saved flag, saving and cancellable closing.
 */
namespace Jalrator.Profit.Office.Addin.Client
{
    public interface IManagedItem
    {
        DocumentSettings DocumentSettings { get; set; }
        string FullName { get; }
        bool Saved { get; }

        string Save();
        void OnClose(ref bool cancel);
    }
}
