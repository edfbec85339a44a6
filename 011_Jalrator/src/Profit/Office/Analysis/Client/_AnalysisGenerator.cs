/*
 * Exposes to COM a dual interface that generates from by-reference startup bytes and returns a
 * process result.
 */
using System.Runtime.InteropServices;
using Jalrator.Profit.Office;
namespace Jalrator.Profit.Office.Analysis.Client
{
  [ComVisible(true)]
  [Guid("d1ae5dc9-f054-4233-abe6-6518c7fda382")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface _AnalysisGenerator
  {
    [DispId(1)]
    ProcessResult Generate(ref byte[] startupInfo);
  }
}
