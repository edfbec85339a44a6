using System.Runtime.InteropServices;
namespace Microsoft.Office.Core
{
    /// <summary>
    /// Embedded Office enum; the values must match the type library exactly.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.RibbonControlSize")]
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1,
    }
}
