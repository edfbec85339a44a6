// Stand-in for the Office host API: the VSTO runtime's Outlook add-in base and factory
// (Microsoft.Office.Tools.Outlook.OutlookAddInBase, Factory), handed to an Outlook add-in's ThisAddIn.
namespace Microsoft.Office.Tools.Outlook
{
    public interface Factory : Microsoft.Office.Tools.Factory
    {
    }

    public class OutlookFactory : FactoryBase, Factory
    {
    }

    public class OutlookAddInBase : AddInBase
    {
        public OutlookAddInBase(Factory factory, System.IServiceProvider serviceProvider, string primaryCookie, string identifier)
            : base(factory, serviceProvider, primaryCookie, identifier)
        {
        }
    }
}
