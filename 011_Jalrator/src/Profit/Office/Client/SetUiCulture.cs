/*
 * Declares an empty class with no members or behaviour.
 */
namespace Jalrator.Profit.Office.Client
{
    public class SetUiCulture
    {
    }
}
