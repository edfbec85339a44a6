/*
 * Owns the single PCCSettings instance, saving it as XML under the user's application data folder
 * and importing environments from a one-time settings file. Instance creates the manager lazily,
 * and the constructor calls Load. Load deserializes the settings file or, if that fails, starts
 * empty and tries the first-time import through AddSettings. AddSettings exchanges the imported
 * environment's one-time password for a token, validates the service version, merges the
 * environment by id, saves, and deletes the imported file. Change notifications carry the calling
 * method's name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Linq;

namespace Jalrator.Profit.Office.Client
{
    public class SettingsManager : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Lazy in its default mode builds the manager once, even under concurrent first access.
        /// </summary>
        private static readonly Lazy<SettingsManager> _configManager = new Lazy<SettingsManager>(() => new SettingsManager());
        private PCCSettings _pccSettings;

        private SettingsManager()
        {
            try
            {
                // Errors from loading are swallowed, so constructing the manager does not fail
                // because of Load.
                Load();
            }
            catch (Exception)
            {
            }
        }

        public bool AddSettings(string file)
        {
            // Returns false when the file gives no settings or the version check fails. Once the
            // file deserializes, the result is true even when the token exchange fails.
            PCCSettings tempSettings = DeserializeSettingsXml(file);
            if (tempSettings != null)
            {
                EnvironmentSetting setting = tempSettings.EnvironmentSettings.GetDefaultEnvironment();
                //just for geting a token
                if (GetTokenForOTP(setting))
                {
                    try
                    {
                        ValidateVersion(VersionValidation.ContextIdPccTool, setting);
                    }
                    catch (Exception ex)
                    {
                        WriteLog.WriteErrorLog(ex);
                        FriendlyMessageBox.ShowFriendlyMessage(ex.Message);
                        return false;
                    }

                    // An environment already present under its EnvironmentId is replaced; only new
                    // ones are flagged IsConnectedShown.
                    if (_pccSettings.EnvironmentSettings.ContainsKey(setting.EnvironmentId))
                        _pccSettings.EnvironmentSettings[setting.EnvironmentId] = setting;
                    else
                    {
                        setting.IsConnectedShown = true;
                        _pccSettings.EnvironmentSettings.Add(setting.EnvironmentId, setting);
                    }

                    Save();
                    // The import file is deleted only after the merged settings have been saved.
                    TryToDelete(file);
                    FriendlyMessageBox.ShowFriendlyMessage(SR.SaveEnviromentOk);
                }
                // Without an argument, CallerMemberName makes the change event name "AddSettings".
                OnPropertyChanged();
                return true;
            }
            return false;
        }

        public bool Load()
        {
            return Load(GetSettingsLocation("PCCSettings.xml"));
        }

        public bool Load(string fileLocation) // loads settings from location, creates new when not found
        {
            try
            {
                _pccSettings = DeserializeSettingsXml(fileLocation);
            }
            catch (Exception)
            {
                _pccSettings = null;
            }
            // Null covers a missing, empty or unreadable file. _pccSettings must be set before
            // AddSettings, because AddSettings merges into it and saves it.
            if (_pccSettings == null)
            {
                _pccSettings = new PCCSettings();
                if (AddSettings(GetFirstTimeSettingsLocation()))
                {
                    TryToDelete(GetFirstTimeSettingsLocation());
                    try
                    {
                        // Errors here are ignored after Save has logged them.
                        Save();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            OnPropertyChanged();
            return (_pccSettings != null);
        }

        public void Save()
        {
            try
            {
                string pccSettingsLocation = GetSettingsLocation("PCCSettings.xml");
                var pccSettingsSerializer = new DataContractSerializer(typeof(PCCSettings));

                // FileMode.Create overwrites an existing file. Both catch blocks log and rethrow,
                // so callers still see the failure.
                using (FileStream fs = File.Open(pccSettingsLocation, FileMode.Create))
                {
                    pccSettingsSerializer.WriteObject(fs, _pccSettings);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                WriteLog.WriteErrorLog("Er zijn geen rechten om de instellingen op te slaan", ex);
                throw;
            }
            catch (Exception ex)
            {
                WriteLog.WriteErrorLog("Het was niet mogelijk om de instellingen opslaan.", ex);
                throw;
            }
        }

        public static void ValidateVersion(string contextId, EnvironmentSetting setting)
        {
            using (OSCClient client = new OSCClient(setting))
                client.ValidateVersion(contextId, false);
        }

        public static SettingsManager Instance => _configManager.Value;

        public PCCSettings PccSettings => _pccSettings;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private PCCSettings DeserializeSettingsXml(string fileLocation)
        {
            PCCSettings tempSettings = null;

            try
            {
                var serializer = new DataContractSerializer(typeof(PCCSettings));
                using (FileStream fs = File.Open(fileLocation, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // An empty file leaves the result null, which Load treats like a missing file.
                    if (fs.Length > 0)
                        using (XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(fs, new XmlDictionaryReaderQuotas()))
                            tempSettings = (PCCSettings)serializer.ReadObject(reader);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                WriteLog.WriteErrorLog("No rights to write PCCSettings", ex);
                FriendlyMessageBox.ShowFriendlyMessage(SR.NoRightsOnFile, ex);
            }
            catch (FileNotFoundException ex)
            {
                WriteLog.WriteErrorLog("DeserializeSettingsXml file not found.", ex);
            }
            catch (Exception ex)
            {
                WriteLog.WriteErrorLog("Problem with DeserializeSettingsXml", ex);
                FriendlyMessageBox.ShowFriendlyMessage(SR.DeserializeError, ex);
            }

            return tempSettings;
        }

        private string GetFirstTimeSettingsLocation()
        {
            return GetSettingsLocation("settings.poci");
        }

        private string GetSettingsLocation(string fileName = "PCCSettings.xml")
        {
            // Builds the path in the roaming application data folder under Jalrator
            // Software\OSCSettings and creates the folder when needed. A denied creation is logged
            // and the path is still returned.
            string companyFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            companyFolder = Path.Combine(companyFolder, "Jalrator Software", "OSCSettings");

            string pccFileLocation = Path.Combine(companyFolder, fileName);
            try
            {
                if (!Directory.Exists(companyFolder))
                {
                    Directory.CreateDirectory(companyFolder);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                WriteLog.WriteErrorLog("No rights to create settings location.", ex);
            }

            return pccFileLocation;
        }

        private bool GetTokenForOTP(EnvironmentSetting environmentSetting)
        {
            // An exception or an empty token is logged, shown to the user and reported as false.
            // On success the token is stored on the passed setting and its OTP is cleared.
            string newToken = "";
            using (TokenClient tokenClient = new TokenClient(environmentSetting))
            {
                try
                {
                    newToken = tokenClient.ExchangeOTPForToken();
                }
                catch (Exception ex)
                {
                    WriteLog.WriteErrorLog(SR.NoToken, ex);
                    FriendlyMessageBox.ShowFriendlyMessage(SR.NoToken, ex);
                    return false;
                }
            }

            if (string.IsNullOrEmpty(newToken))
            {
                WriteLog.WriteErrorLog(SR.NoToken);
                FriendlyMessageBox.ShowFriendlyMessage(SR.NoToken);
                return false;
            }

            environmentSetting.UserToken = newToken;
            environmentSetting.OTP = string.Empty;
            return true;
        }

        private static bool TryToDelete(string f)
        {
            // File.Delete does not throw for a missing file, so that case also returns true; any
            // other error returns false.
            try
            {
                File.Delete(f);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
