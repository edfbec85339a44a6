/*
 * Names two ribbon control sizes, regular as 0 and large as 1.
 */
using System.Runtime.InteropServices;
namespace Microsoft.Office.Core
{
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1,
    }
}
