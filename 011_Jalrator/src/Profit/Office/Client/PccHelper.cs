/*
 * Looks up an environment's settings by id in the PCC settings held by SettingsManager, returning
 * a bool, the settings, or, in GetEnvironmentSettings, throwing an Exception whose message is the
 * no-environment text followed by the id.
 */
namespace Jalrator.Profit.Office.Client {
  public static class PccHelper {
    public static EnvironmentSetting GetEnvironmentSettings(string environmentId) {
      EnvironmentSetting s;
      if (!TryGetEnvironmentSettings(environmentId, out s))
        throw new System.Exception(SR.NoEnvironment + " - " + environmentId);
      return s;
    }

    public static bool HasEnvironmentSettings(string environmentId) {
      EnvironmentSetting s;
      return TryGetEnvironmentSettings(environmentId, out s);
    }

    public static bool TryGetEnvironmentSettings(string environmentId, out EnvironmentSetting settings) {
      settings = SettingsManager.Instance.PccSettings.GetEnvironmentSetting(environmentId);
      return settings == null ? false : true;
    }
  }
}
