/*
 * Gives the application static access to its data folders, update mode, machine identifier,
 * configuration file choice and run mode. Each value comes from application settings, the
 * local-machine registry, embedded resources, preferences or the file system. Setting reads go
 * through helpers that turn any failure into null, and helper writes save the settings store at
 * once, so a value a getter defaults or copies in persists to later runs. The data folder and
 * update mechanism fill themselves in on first read, from the registry or a fixed default. Run
 * mode and web-service version live only in static fields for the process, and each mode change is
 * broadcast through an event.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

using TALTANOR.Common.Properties;


namespace TALTANOR.Common
{
    public class CommonResources
    {
        /// <summary>
        /// Registry subkey under the local-machine hive that GetRegistryStringValue opens for every
        /// lookup.
        /// </summary>
        private const string shopStreamRegistrySubKey = @"SOFTWARE\DortaTro Inc.\ShopStream_Connect";
        private const string _applicationDataFolder_SettingsKey = "str_application_data_folder";
        private const string _shopStreamDataFolder_RegistryKey = "ShopStream_UserData";

        // The two types of configuration files used
        private const string _betaConfigurationFileLocation = @"c:\proxy-beta.cfg";
        private const string _rdConfigurationFileLocation = @"c:\proxy-rd.cfg";

        // Update mechanism is read from the settings
        private const string _updateMechanismType_SettingsKey = "str_UpdateMechanism";
        /// <summary>
        /// Written into settings the first time UpdateMechanismType is read while no value is
        /// stored.
        /// </summary>
        private const string defaultUpdateMechanismType = "Customer";

        private static string _application_configuration = "";

        /// <summary>
        /// Run mode held only in memory for this process; it starts empty and changes only through
        /// Application_Mode, which notifies subscribers.
        /// </summary>
        private static string _application_mode = "";

        private static string _webservice_version = "-.-.-";

        /// <summary>
        /// Subscribers receive the new mode string each time Application_Mode is assigned.
        /// </summary>
        public delegate void ApplicationModeUpdate(string mode);
        public static event ApplicationModeUpdate applicationModeUpdated;

        #region Helper Methods
       
        /// <summary>
        /// Saves the whole settings store after every write, so each change persists immediately.
        /// </summary>
        private static void SetSettingStringValue(string key, string value)
        {
            CommonSettings.Default[key] = value;
            CommonSettings.Default.Save();
        }

        /// <summary>
        /// Returns null when the key is unknown, the stored value is null or the lookup throws;
        /// callers treat null like an empty string through IsNullOrEmpty.
        /// </summary>
        private static string GetSettingStringValue(string key)
        {
            try
            {
                return CommonSettings.Default[key].ToString();
            }
            catch
            {
                return null;
            }
        }

        private static void SetSettingIntValue(string key, int value)
        {
            CommonSettings.Default[key] = value;
            CommonSettings.Default.Save();
        }

        private static int GetSettingIntValue(string key)
        {
            try
            {
                return (int)CommonSettings.Default[key];
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns null if the subkey is missing (OpenSubKey then yields null), if the value is
        /// absent, or if access is denied, because each case raises an exception that the catch
        /// absorbs.
        /// </summary>
        private static string GetRegistryStringValue(string key)
        {
            try
            {
                using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(shopStreamRegistrySubKey))
                {
                    return subKey.GetValue(key).ToString();
                }
            }
            catch
            {
                return null;
            }
        }

        //--
        // Get GUID for application
        //--
        private static string getApplicationGUID()
        {
            // Created lazily: the first call with no stored id generates a new GUID and saves it
            // in preferences, so later calls and later runs return the same value; any exception
            // yields an empty string instead.
            try
            {
                string app_guid = ApplicationPreferences.Preferences.MID;

                if (string.IsNullOrEmpty(app_guid))
                {
                    app_guid = System.Guid.NewGuid().ToString();
                    ApplicationPreferences.Preferences.MID = app_guid;
                    ApplicationPreferences.Preferences.SaveApplicationPreferences();
                }

                return app_guid;
            }
            catch
            {
                return "";
            }
        }


        #endregion

        // User data folder - taken from the settings, else from the registry value
        public static string ApplicationDataFolder
        {
            get
            {
                string appDataPath = GetSettingStringValue(_applicationDataFolder_SettingsKey);
                // With nothing in settings, the registry value is copied into settings; if that
                // lookup fails too, null is stored, and the next read tries the registry again
                // because the setting still reads back as null.
                if (string.IsNullOrEmpty(appDataPath))
                {
                    appDataPath = GetRegistryStringValue(_shopStreamDataFolder_RegistryKey);
                    SetSettingStringValue(_applicationDataFolder_SettingsKey, appDataPath);
                }
                return appDataPath;
            }
            set
            {
                SetSettingStringValue(_applicationDataFolder_SettingsKey, value);
            }
        }

        public static string ApplicationDirectory
        {
            get
            {
                // Returns null when there is no entry assembly, as when called from unmanaged code
                // where GetEntryAssembly returns null.
                try
                {
                    return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                }
                catch
                {
                    return null;
                }
            }
        }

        // the mechanism under that a customer checks for available updates  
        public static string UpdateMechanismType
        {
            get
            {
                string updateSource = GetSettingStringValue(_updateMechanismType_SettingsKey);
                // Example: the first read with an empty setting returns "Customer" and saves it,
                // so later reads come straight from settings.
                if (string.IsNullOrEmpty(updateSource))
                {
                    updateSource = defaultUpdateMechanismType;
                    SetSettingStringValue(_updateMechanismType_SettingsKey, updateSource);
                }
                return updateSource;
            }
            set
            {
                SetSettingStringValue(_updateMechanismType_SettingsKey, value);
            }
        }

        // Sample Files folder
        public static string SampleFilesFolder
        {
            get
            {
                return Common_Resources.Text_SampleFilesFolder;
            }
        }

        public static string Market
        {
            get
            {
                return CommonSettings.Default.Market;
            }
            set
            {
                // Assigns the setting without calling Save, unlike the helper setters, so the
                // value is written to disk only when something else saves the settings.
                CommonSettings.Default.Market = value;
            }
        }
        
        public static string OUSBundlePdfUrl
        {
            get
            {
                return Common_Resources.Text_OUSBundleDetailPdfUrl;
            }
        }

        // Commercial "My ShopStream" data folder
        public static string CommAppDataFolder
        {
            get
            {
                return CommonSettings.Default.CommAppDataFolder;
            }
        }

        public static string CommAppPreferencesFile
        {
            get
            {
                return CommonSettings.Default.CommAppPreferencesFile;
            }
        }

        public static string Application_GUID
        {
            get
            {
                return getApplicationGUID();
            }
        }

        public static string Application_Configuration
        {
            // Checks the beta file first, so if both files exist the beta path wins; with neither
            // present the result is an empty string, not null.
            get
            {
                // use the beta or RD config file if it is in c:\\, else none

                if (File.Exists(BetaConfigFileLocation))
                {
                    return BetaConfigFileLocation;
                }

                else if (File.Exists(RDConfigurationFileLocation))
                {
                    return RDConfigurationFileLocation;
                }
                else
                {
                    return "";
                }

            }
            set
            {
                _application_configuration = value;
            }
        }
       
        public static string Application_Mode
        {
            get
            {
                return _application_mode;
            }
            set
            {
                _application_mode = value;

                // Checked for null because a C# event with no subscribers is null; the event fires
                // on every assignment, even when the value is unchanged.
                if (applicationModeUpdated != null)
                    applicationModeUpdated(_application_mode);
            }
        }

        // Beta/test config file
        public static string BetaConfigFileLocation
        {
            get
            {
                return _betaConfigurationFileLocation;
            }
        }

        // RD config file
        public static string RDConfigurationFileLocation
        {
            get
            {
                return _rdConfigurationFileLocation;
            }
        }


        /// <summary>
        /// Reads as "-.-.-" until some caller sets the version; it is kept only in memory and never
        /// saved.
        /// </summary>
        public static string WebServiceVersion
        {
            get
            {
                return _webservice_version;
            }

            set
            {
                _webservice_version = value;
            }
        }

    }

}
