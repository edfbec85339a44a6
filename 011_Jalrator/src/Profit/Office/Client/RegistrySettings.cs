/*
 * Removes the add-in's keys from HKEY_CURRENT_USER in both the 64-bit and the 32-bit registry
 * views, checking each key in each view before deleting its tree.
 */
using System;
using Microsoft.Win32;
using System.Security;

namespace Jalrator.Profit.Office.Client {
  public class RegistrySettings {

    public static void DeleteAddinKeys() {
      var keyNames = Settings.GetAddinRegistrykeys();
      foreach (string keyName in keyNames) {
        // A key is deleted in a view only if it can be opened there for writing.
        if (OpenCurrentUserKey(keyName, false)) {
          DeleteCurrentUserKeyTree(keyName, false);
        }
        if (OpenCurrentUserKey(keyName, true)) {
          DeleteCurrentUserKeyTree(keyName, true);
        }
      }
    }

    public static void DeleteCurrentUserKeyTree(string keyName, bool wow6432) {
      try {
        RegistryView view = wow6432 ? RegistryView.Registry32 : RegistryView.Registry64;
        using (RegistryKey currentUserHive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view)) {
          currentUserHive.DeleteSubKeyTree(keyName, false);
        }
      } catch (SecurityException ex) {
        WriteLog.WriteErrorLog(string.Format("Error Deleting key {0}", keyName), ex);
      } catch (UnauthorizedAccessException ex) {
        WriteLog.WriteErrorLog(string.Format("Error Deleting key {0}", keyName), ex);
      } catch (Exception) {
      }
    }

    /// <summary>
    /// The key is opened writable, so a key that exists but cannot be written, or any exception,
    /// also returns false.
    /// </summary>
    public static bool OpenCurrentUserKey(string keyName, bool wow6432) {
      RegistryView view = wow6432 ? RegistryView.Registry32 : RegistryView.Registry64;
      try {
        using (RegistryKey currentUserHive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view)) {
          using (RegistryKey key = currentUserHive.OpenSubKey(keyName, true)) {
            return key != null;
          }
        }
      } catch (Exception) {
        return false;
      }
    }
  }
}
