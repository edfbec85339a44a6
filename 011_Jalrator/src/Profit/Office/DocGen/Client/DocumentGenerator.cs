/*
 * Exposes a COM-creatable object with one method, which stores startup data in an Office
 * document's properties. The bytes are Base64-encoded and written under the document-info property
 * name inside a using block, so the write happens before the package is disposed.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office.DocGen.Client
{
    [ComVisible(true)]
    [Guid("20d90a3f-6450-4fb2-8fd8-606866313f1e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("JalratorProfitOfficeClient.DocumentGenerator")]
    [ComDefaultInterface(typeof(_DocumentGenerator))]
    [Serializable]
    public class DocumentGenerator : _DocumentGenerator
    {
        /// <summary>
        /// The array is passed by ref but only read, and is neither replaced nor changed.
        /// </summary>
        public void WriteStartupInfo(string filePath, ref byte[] startupInfoData)
        {
            using (var package = OfficeDocumentPropertiesPackage.Open(filePath, true))
            {
                package[OfficeConstants.PropertyNameDocumentInfo] = Convert.ToBase64String(startupInfoData);
            }
        }
    }
}
