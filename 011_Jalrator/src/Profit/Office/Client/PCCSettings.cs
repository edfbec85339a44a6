/*
 * Holds the add-in's user settings as a data contract with change notification, and migrates
 * stored environment settings between settings versions. PCCSettings keeps the per-environment
 * settings, the chosen and social-connector environment ids and an address exclusion list. It
 * resolves an environment id to its EnvironmentSetting, falling back to a default.
 * SettingsConversion reads the singleton SettingsManager's settings, runs the version steps in the
 * order 0 to 1, 1 to 2, 2 to 3, and saves once at the end if any step ran.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Linq;

namespace Jalrator.Profit.Office.Client
{
    [DataContract]
    public class PCCSettings : INotifyPropertyChanged
    {
        #region DataMembers
        [DataMember]
        public bool ActivateContextMenu { get => true; set => SetProperty(ref _activateContextMenu, value); }

        [DataMember]
        public bool ActivateOfficeExcel { get => true; set => SetProperty(ref _activateOfficeExcel, value); }

        [DataMember]
        public bool ActivateOfficeOutlook { get => true; set => SetProperty(ref _activateOfficeOutlook, value); }

        [DataMember]
        public bool ActivateOfficePowerPoint { get => true; set => SetProperty(ref _activateOfficePowerPoint, value); }
        [DataMember]
        public bool ActivateOfficeWord { get => true; set => SetProperty(ref _activateOfficeWord, value); }

        /// <summary>
        /// False when no environments are stored, otherwise true if any of them is connected.
        /// </summary>
        public bool AnyEnvrionmentConnected => EnvironmentSettings.Count > 0 ? EnvironmentSettings.Any(e => e.Value.IsConnected) : false;

        [DataMember]
        public string ChosenEnvironment { get => _chosenEnvironment; set => SetProperty(ref _chosenEnvironment, value); }

        public bool Debug => false;

        [DataMember(Name = "EnvironmentSettings")]
        public EnvironmentSettings EnvironmentSettings { get; set; }

        [DataMember]
        public ObservableCollection<string> OutlookExcludeAddressList { get; set; }

        [DataMember]
        public string SocialConnectorEnvironment { get => _socialConnectorEnvironment; set => SetProperty(ref _socialConnectorEnvironment, value); }

        [DataMember]
        public bool UpdateAvailable { get => (_updateAvailable && UpdatingAllowed); set => SetProperty(ref _updateAvailable, value); }

        /// <summary>
        /// Updates are allowed unless a system environment variable is set to exactly "1".
        /// </summary>
        public bool UpdatingAllowed => EnvironmentHelper.GetSystemEnvironmentVariable("AFASDISABLEPCCUPDATE") != "1";
        #endregion
        #region public functions
        public event PropertyChangedEventHandler PropertyChanged;

        public PCCSettings()
        {
            EnvironmentSettings = new EnvironmentSettings();
            OutlookExcludeAddressList = new ObservableCollection<string>();
        }

        public EnvironmentSetting GetEnvironmentSetting(string environmentId)
        {
            try
            {
                // An empty id, or the default-environment override variable set to "1", falls back
                // to the first stored environment. Any exception from the lookup is logged and
                // gives null.
                if (string.IsNullOrEmpty(environmentId) || EnvironmentHelper.GetSystemEnvironmentVariable("JalratorPccUseDefaultEnv") == "1")
                    return GetEnvironmentSetting();
                return EnvironmentSettings[environmentId];
            }
            catch (Exception e)
            {
                WriteLog.WriteErrorLog(SR.NoEnvironment, e);
                return null;
            }
        }

        public EnvironmentSetting GetEnvironmentSetting()
        {
            try
            {
                // Gives null when no environments are stored; "first" follows the enumeration
                // order of the collection.
                return EnvironmentSettings.Values.FirstOrDefault();
            }
            catch (Exception e)
            {
                WriteLog.WriteErrorLog(SR.NoEnvironment, e);
                return null;
            }
        }

        public EnvironmentSetting GetEnvironmentSettingInsiteOnly(string environmentId)
        {
            try
            {
                if (string.IsNullOrEmpty(environmentId) || EnvironmentHelper.GetSystemEnvironmentVariable("JalratorPccUseDefaultEnv") == "1")
                    return GetEnvironmentSettingInsiteOnly();
                return EnvironmentSettings[environmentId];
            }
            catch (Exception e)
            {
                WriteLog.WriteErrorLog(SR.NoEnvironment, e);
                return null;
            }
        }

        public EnvironmentSetting GetEnvironmentSettingInsiteOnly()
        {
            try
            {
                // Picks the first environment with a non-empty InsiteSite. A null InsiteSite
                // throws inside the filter, and the catch turns that into null.
                return EnvironmentSettings.Values.Where(e => e.InsiteSite.Length > 0).ToList().FirstOrDefault();
            }
            catch (Exception e)
            {
                WriteLog.WriteErrorLog(SR.NoEnvironment, e);
                return null;
            }
        }

        public EnvironmentSetting GetSocialEnvironmentSetting()
        {
            // Uses the social connector id, so an unset id falls back to the first environment.
            return GetEnvironmentSetting(_socialConnectorEnvironment);
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// Raises PropertyChanged only when the value differs by Equals. The property name comes
        /// from the calling setter through CallerMemberName, so setters need not pass it.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChaned(propertyName);
            return true;
        }

        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            // DataContractSerializer runs neither constructors nor field initializers, so without
            // this hook collections missing from the file would stay null.
            if (OutlookExcludeAddressList == null)
            {
                OutlookExcludeAddressList = new ObservableCollection<string>();
            }

            if (EnvironmentSettings == null)
                EnvironmentSettings = new EnvironmentSettings();
        }

        private void OnPropertyChaned(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region Privates
        private bool _activateContextMenu = true;
        private bool _activateOfficeExcel = true;
        private bool _activateOfficePowerPoint = true;
        private bool _activateOfficeOutlook = true;
        private bool _activateOfficeWord = true;
        private string _socialConnectorEnvironment;
        private string _chosenEnvironment;
        private bool _updateAvailable;
        #endregion
    }

    public static class SettingsConversion
    {
        public static void StartSettingsConversion()
        {
            EnvironmentSettings settings = SettingsManager.Instance.PccSettings.EnvironmentSettings;
            bool savingNeeded = false;

            // Each check scans all settings again after the previous step, so a version 0 setting
            // passes through all three steps in one run.
            if (settings.Values.Any(setting => setting.SettingsVersion < 1)) // existing settings need to be converted from version 0 to version 1
            {
                Version0ToVersion1(settings);
                savingNeeded = true;
            }

            if (settings.Values.Any(setting => setting.SettingsVersion < 2)) // existing settings need to be converted from version 1 to version 2
            {
                Version1ToVersion2(settings);
                savingNeeded = true;
            }

            if (settings.Values.Any(setting => setting.SettingsVersion < 3))
            {
                Version2ToVersion3(settings);
                savingNeeded = true;
            }

            // Saving, which can throw, happens only when some step ran.
            if (savingNeeded)
            {
                SettingsManager.Instance.Save();
                WriteLog.WriteNonErrorMessage("Settings conversion finished.");
            }
        }

        private static string EncryptPassword(string plainData)
        {
            // Each character becomes its code page 1252 byte plus 1, plus 20000, plus its index
            // plus 20, appended as decimal text. For example, "A" at index 0 gives 65+1+20000+20 =
            // 20086. Null or whitespace input returns null.
            Encoding encoding = Encoding.GetEncoding(1252);
            string encryptedPassword = null;

            if (!string.IsNullOrWhiteSpace(plainData))
            {
                for (int i = 0; i < plainData.Length; i++)
                {
                    encryptedPassword += Convert.ToInt64(encoding.GetBytes(plainData.Substring(i, 1))[0] + 1 + 20000 + (i + 20)).ToString();
                }
            }

            return encryptedPassword;
        }

        private static string GetMemberIdFromAddress(string address)
        {
            var uri = new UriBuilder(address);
            // Keeps only the digits of the host, so a host "ab12cd3" yields "123". A host with no
            // digits yields an empty string.
            return System.Text.RegularExpressions.Regex.Replace(uri.Host, @"[^\d]", ""); // removes all non digit characters
        }

        private static void Version0ToVersion1(EnvironmentSettings settings)
        {
            foreach (EnvironmentSetting setting in settings.Values)
            {
                // Only settings at exactly version 0 change. Their non-blank password values are
                // passed through EncryptPassword in place, and the setting is marked version 1.
                if (setting.SettingsVersion == 0)
                {
                    if (setting.ProxyPasswordEncrypted != null && !string.IsNullOrWhiteSpace(setting.ProxyPasswordEncrypted))
                        setting.ProxyPasswordEncrypted = EncryptPassword(setting.ProxyPasswordEncrypted);
                    if (setting.WebServicePasswordEncrypted != null && !string.IsNullOrWhiteSpace(setting.WebServicePasswordEncrypted))
                        setting.WebServicePasswordEncrypted = EncryptPassword(setting.WebServicePasswordEncrypted);

                    setting.SettingsVersion = 1;
                    WriteLog.WriteNonErrorMessage("Settings converted from version 0 to version 1.");
                }
            }
        }

        private static void Version1ToVersion2(EnvironmentSettings settings)
        {
            foreach (EnvironmentSetting setting in settings.Values)
            {
                if (setting.SettingsVersion == 1)
                {
                    // version 1 did not have a field RestServiceUrl
                    if (setting.RestServiceUrl == null)
                    {
                        var uri = new UriBuilder(setting.WebServiceUrl) { Path = "ProfitRestServices/"};
                        setting.RestServiceUrl = uri.ToString();
                    }

                    setting.SettingsVersion = 2;
                    WriteLog.WriteNonErrorMessage("Settings converted from version 1 to version 2.");
                }
            }
        }

        private static void Version2ToVersion3(EnvironmentSettings settings)
        {
            const string serviceDomain = "legacygateway.example";

            foreach (EnvironmentSetting setting in settings.Values)
            {
                if (setting.SettingsVersion == 2)
                {
                    // A version 2 setting that still lacks a RestServiceUrl is dropped to version
                    // 1 and the whole 1-to-2 step is rerun. That fills the URL and brings this
                    // setting, and any other version 1 setting, back to version 2.
                    if (setting.RestServiceUrl == null)
                    {
                        setting.SettingsVersion = 1;
                        Version1ToVersion2(settings);
                    }

                    // A URL containing serviceDomain is rebuilt on the cloud host template, using
                    // the digits of its current host as the member id.
                    if (setting.RestServiceUrl != null && setting.RestServiceUrl.Contains(serviceDomain))
                        setting.RestServiceUrl = "https://{memberId}.rest.cloudhost.example/restservices".Replace("{memberId}", GetMemberIdFromAddress(setting.RestServiceUrl));

                    if (setting.WebServiceUrl.Contains(serviceDomain))
                        setting.WebServiceUrl = "https://{memberId}.soap.cloudhost.example/services".Replace("{memberId}", GetMemberIdFromAddress(setting.WebServiceUrl));

                    setting.SettingsVersion = 3;
                }
            }
            WriteLog.WriteNonErrorMessage("Settings converted from version 2 to version 3.");
        }
    }
}
