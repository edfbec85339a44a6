// Stand-in for the Office host API: the VSTO runtime's Word factory
// (Microsoft.Office.Tools.Word.ApplicationFactory), handed to a Word add-in's ThisAddIn.
namespace Microsoft.Office.Tools.Word
{
    public interface ApplicationFactory : Factory
    {
    }

    public class WordApplicationFactory : FactoryBase, ApplicationFactory
    {
    }
}
