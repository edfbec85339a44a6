// Stand-in for the Office host API: the VSTO runtime's Excel factory
// (Microsoft.Office.Tools.Excel.ApplicationFactory), handed to an Excel add-in's ThisAddIn.
namespace Microsoft.Office.Tools.Excel
{
    public interface ApplicationFactory : Factory
    {
    }

    public class ExcelApplicationFactory : FactoryBase, ApplicationFactory
    {
    }
}
