/*
 * Appends timestamped debug lines to a per-application file in the roaming AppData folder, but
 * only while the captured PCC settings are null or have Debug switched on.
 */
using System;
using System.IO;
using System.Text;

namespace Jalrator.Profit.Office.Client {
  public class Log {
    private string _location;
    private PCCSettings _settings;

    /// <summary>
    /// The settings object is read once here; the folder is created if absent, and an appKey of
    /// Word gives DebugWord.log.
    /// </summary>
    public Log(string appKey) {
      _settings = SettingsManager.Instance.PccSettings;

      var appDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      appDir = Path.Combine(appDir, "Jalrator Software\\OSCSettings");

      Directory.CreateDirectory(appDir);

      _location = Path.Combine(appDir, string.Format("Debug{0}.log", appKey));
    }

    public void Write(string format, params object[] args) {
      // Any failure, such as a format string that does not match args or a locked file, is
      // swallowed so logging never reaches the caller.
      try {
        if (_settings == null || _settings.Debug) {
          var message = new StringBuilder();
          var time = DateTime.Now.ToString("yyyyMMdd HH:mm:ss:fffff");
          message.Append(time);
          message.Append(": ");
          message.AppendFormat(format, args);
          message.AppendLine();

          File.AppendAllText(_location, message.ToString());
        }
      } catch {
      }
    }
  }
}
