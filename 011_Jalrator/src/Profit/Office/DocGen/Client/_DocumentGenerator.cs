/*
 * Exposes to COM a dual interface with one call that writes startup data, passed by reference, for
 * a file path.
 */
using System.Runtime.InteropServices;
using Jalrator.Profit.Office;
namespace Jalrator.Profit.Office.DocGen.Client
{
  [ComVisible(true)]
  [Guid("8866d77c-472c-4927-b7e1-5712d182b4e9")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface _DocumentGenerator
  {
    [DispId(1)]
    void WriteStartupInfo(string filePath, ref byte[] startupInfoData);
  }
}
