
/*
 * Reads a local file into memory and uploads its bytes and bare name, returning the identifier the
 * upload gives back.
 */
namespace Jalrator.Profit.Office.Client
{
    public class FileUploader
    {
        public static string UploadFile(string fileName, EnvironmentSetting settings, string documentToken = null)
        {
            OSCClient client = new OSCClient(settings);
            string unid = "";
            try
            {
                unid = client.UploadFile(System.IO.File.ReadAllBytes(fileName), System.IO.Path.GetFileName(fileName), documentToken);
            }
            catch (System.Exception ex)
            {
                WriteLog.WriteErrorLog(ex);
            }
            // If reading or uploading throws, the error is logged and an empty string is returned.
            return unid;
        }
    }
}
