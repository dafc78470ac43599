/*
 * Holds the device catalog used to identify removable drives: known device names with their types,
 * the type definitions, and help menu sections. The catalog is stored as XML inside a
 * password-protected zip under the common application data folder. LoadDeviceSettings extracts it
 * to a plain file, deserializes it, copies the data into the shared instance when the version is
 * newer, then deletes the plain file. The static lookups read that shared instance, and most of
 * them first strip a drive letter tag and a (TM) mark from the volume name before a
 * case-insensitive name match. EncryptDeviceSettingsFile does the reverse, zipping the plain file.
 */
using ComponentAce.Compression.ZipForge;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using TALTANOR.Common;

namespace TALTANOR.Common
{
    [XmlRoot("DeviceSettings", IsNullable = false)]
	public class DeviceSettings
    {
        private const string SccHomeFolder = @"\Dortatro Incorporated\Shopstream Connect\";
        private const string ArchivePassword = "ARCHIVE_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Set by every constructor call, the singleton's and each one the serializer makes while
        /// loading, always from the same settings file names.
        /// </summary>
        public static string UnzippedDeviceSettingsFile { get; private set; }
        public static string ZippedDeviceSettingsFile { get; private set; }

        /// <summary>
        /// Built when the type is first used, which also fills in both file paths.
        /// </summary>
        private static readonly DeviceSettings instance = new DeviceSettings();

        public static DeviceSettings Settings
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// version must parse as an integer whenever a file is loaded over settings that already
        /// have one; see LoadDeviceSettings.
        /// </summary>
        [XmlAttribute]
        public string market;

        [XmlAttribute]
        public string version;

        [XmlArray("DeviceTypes")]
        public DeviceType[] DeviceTypes;

        [XmlArray("Devices")]
        public Device[] Devices;

        [XmlArray("HelpMenuSections")]
        public HelpMenuSection[] HelpMenuSections;

        public DeviceSettings()
        {
            // Plain concatenation is used because the folder constant begins with a backslash,
            // which Path.Combine would treat as a rooted path that replaces the data folder.
            String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + SccHomeFolder;
            UnzippedDeviceSettingsFile = Path.Combine(applicationDataPath, Properties.CommonSettings.Default.UnzippedDeviceSettingsFile);
            ZippedDeviceSettingsFile = Path.Combine(applicationDataPath, Properties.CommonSettings.Default.ZippedDeviceSettingsFile);
        }

        /// <summary>
        /// Loads the device settings from the xml configuration file.
        /// </summary>
        /// <returns></returns>
        public bool LoadDeviceSettings()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DeviceSettings));
                //add error checking for unsupported nodes and attributes
                serializer.UnknownNode += new XmlNodeEventHandler(Serializer_UnknownNode);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(Serializer_UnknownAttribute);

                // Extraction errors are logged inside and not raised, so a missing archive shows
                // up here only when the plain file cannot be opened.
                UnencryptDeviceSettingsFile();
                using (FileStream filestream = new FileStream(UnzippedDeviceSettingsFile, FileMode.Open))
                {
                    // Deserializes into a separate object so the shared one changes only if the
                    // version test passes.
                    DeviceSettings settingsFile = serializer.Deserialize(filestream) as DeviceSettings;
                    if (settingsFile != null)
                    {
                        // A file is taken when nothing is loaded yet or its version is numerically
                        // higher: with 3 loaded, a file at 5 replaces the data, while 3 or 2
                        // leaves it unchanged with no log line. A version that does not parse
                        // throws, and the method returns false.
                        if (string.IsNullOrEmpty(version) || int.Parse(settingsFile.version) > int.Parse(version))
                        {
                            market = settingsFile.market;
                            version = settingsFile.version;
                            DeviceTypes = settingsFile.DeviceTypes;
                            Devices = settingsFile.Devices;
                            HelpMenuSections = settingsFile.HelpMenuSections;
                            Logger.WriteLine(String.Format("{0} market, version {1} device settings are loaded.", market, version));
                        }
                    }
                    else
                    {
                        Logger.WriteLine("ERROR: There was a problem deserializing the device settings file.");
                    }
                }
                // Deleted only after a read completes; an exception above skips this and leaves
                // the extracted file in place.
                File.Delete(UnzippedDeviceSettingsFile);
            }
            catch (Exception ex)
            { Logger.WriteLine(String.Format("ERROR in loading device settings: {0} {1}", ex.Message, ex.InnerException)); return false; }
            // Also true when the file was not newer or did not deserialize into settings, which is
            // only logged.
            return true;
        }

        /// <summary>
        /// Finds the Device from the settings file based on the volume name.
        /// </summary>
        /// <param name="volumeName">Volume name of the removable drive.</param>
        /// <returns></returns>
        public static Device GetDevice(string volumeName)
        {
            // Compares the raw volume name, without removing a drive letter tag or (TM), and
            // returns the first device with that name, or null.
            Device[] devices = Settings.Devices;
            foreach (Device device in devices)
            {
                if (volumeName.Equals(device.name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return device;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the DeviceType from the settings file based on the volume name.
        /// </summary>
        /// <param name="volumeName">Volume name of the removable drive.</param>
        /// <returns></returns>
        public static DeviceType GetDeviceType(string volumeName)
        {
            DeviceType[] deviceTypes = Settings.DeviceTypes;
            Device[] devices = Settings.Devices;
            // For a device with a matching name, returns the type whose name matches the device's
            // type field; if none matches, later devices with the same name are tried before null
            // is returned.
            foreach (Device device in devices)
            {
                if (volumeName.Equals(device.name, StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (DeviceType deviceType in deviceTypes)
                    {
                        if (deviceType.name.Equals(device.type, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return deviceType;
                        }
                    }
                }
            }
            return null;
        }

        public static bool IsDortaTroDevice(System.IO.DriveInfo driveInfo)
        {
            // A drive that is not ready is treated as having an empty label.
            string volumeName = driveInfo.IsReady ? driveInfo.VolumeLabel : String.Empty;
            return IsDortaTroDevice(volumeName);
        }

		public static bool IsDortaTroDevice(string volumeName) {
            volumeName = RemoveDriveLetterFromVolumeName(volumeName);
			volumeName = RemoveTrademarkFromVolumeName(volumeName);
			// When the catalog is not loaded and Devices is null, the answer is false.
			if (Settings.Devices != null) {
				foreach (Device device in Settings.Devices) {
					if (device.name.Equals(volumeName, StringComparison.InvariantCultureIgnoreCase)) {
						return true;
					}
				}
			}
			return false;
		}

        public static bool IsSMXDevice(string volumeName)
        {
            volumeName = RemoveDriveLetterFromVolumeName(volumeName);
            volumeName = RemoveTrademarkFromVolumeName(volumeName);
            foreach (Device device in Settings.Devices)
            {
                // Both the name and the type must match, each ignoring case; the two checks below
                // follow the same pattern with other type strings.
                if (device.name.Equals(volumeName, StringComparison.InvariantCultureIgnoreCase) && device.type.Equals("smx", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsWinCEDevice(string volumeName)
        {
            volumeName = RemoveDriveLetterFromVolumeName(volumeName);
            volumeName = RemoveTrademarkFromVolumeName(volumeName);
            foreach (Device device in Settings.Devices)
            {
                if (device.name.Equals(volumeName, StringComparison.InvariantCultureIgnoreCase) && device.type.Equals("wince", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsMicroscanDevice(string volumeName)
        {
            volumeName = RemoveDriveLetterFromVolumeName(volumeName);
            volumeName = RemoveTrademarkFromVolumeName(volumeName);
            foreach (Device device in Settings.Devices)
            {
                if (device.name.Equals(volumeName, StringComparison.InvariantCultureIgnoreCase) && device.type.Equals("microscan", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        //Takes the name given by windows from the volume label. 
		//It is assumed the windows name will be in the form "Dortatro Solus Ultra <E:>".
		//It is also assumed that the drive letter will be the last value to complete this name.
        private static string RemoveDriveLetterFromVolumeName(string volumeName) 
        {
            // Only the first '<' and the first '>' are used; the span between them, both brackets
            // included, is removed and the rest trimmed. Example: in Scanner <E:> the '<' is at 8
            // and the '>' at 11, so 4 characters go, leaving Scanner.
            if (volumeName.Contains("<") && volumeName.Contains(">"))
            {
                int start = volumeName.IndexOf('<');
                int end = volumeName.IndexOf('>');
                // If '>' comes before '<', the name is returned unchanged.
                if (end > start)
                {
                    volumeName = volumeName.Remove(start, end - start + 1).Trim();
                }
            }
            return volumeName;
        }
        //Removes the (TM) symbol from the volume name
        private static string RemoveTrademarkFromVolumeName(string volumeName)
        {
            if (volumeName.Contains("(TM)"))
			{
            	// Removes the four characters of the first "(TM)", so "Scanner(TM) Pro" becomes
            	// "Scanner Pro".
            	volumeName = volumeName.Remove(volumeName.IndexOf("(TM)"), 4);
			}
            return volumeName;
        }

        public static void EncryptDeviceSettingsFile()
        {
            try
            {
                String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + SccHomeFolder;
                // Zips the plain file into a new archive at the zipped path, protected by the
                // archive password; errors are only logged.
                using (ZipForge archiver = new ZipForge())
                {
                    archiver.FileName = ZippedDeviceSettingsFile;
                    archiver.OpenArchive(FileMode.Create);
                    archiver.BaseDir = applicationDataPath;
                    archiver.Password = ArchivePassword;
                    archiver.AddFiles(UnzippedDeviceSettingsFile);
                    archiver.CloseArchive();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine(String.Format("ERROR in zipping device settings: {0} {1}", ex.Message, ex.InnerException));
            }
        }

        public static void UnencryptDeviceSettingsFile()
        {
            try
            {
                String applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + SccHomeFolder;

                // Extracts every entry under the archive password; errors are logged, not raised,
                // so callers cannot tell from this call that nothing was extracted.
                using (ZipForge archiver = new ZipForge())
                {
                    archiver.FileName = DeviceSettings.ZippedDeviceSettingsFile;
                    archiver.OpenArchive(FileMode.Open);
                    archiver.BaseDir = applicationDataPath;
                    archiver.Password = ArchivePassword;
                    archiver.ExtractFiles("*.*");
                    archiver.CloseArchive();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine(String.Format("ERROR in unzipping device settings: {0} {1}", ex.Message, ex.InnerException));
            }
        }

        #region Error Checking Handlers
        /// <summary>
        /// Logs the unknown node's name; returning lets deserialization continue.
        /// </summary>
        private void Serializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            Logger.WriteLine(String.Format("Unknown node found in the device file: {0}", e.Name));
            return;
        }

        private void Serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            Logger.WriteLine(String.Format("Unknown attribute found in the device file: {0}", e.Attr.Name));
            return;
        }
        #endregion
    }

    /// <summary>
    /// Type definition, matched by name against a device's type field.
    /// </summary>
    public class DeviceType
    {
        public DeviceType() { }
        [XmlAttribute]
        public string name;

        [XmlAttribute]
        public string root;
    }

    /// <summary>
    /// One known device, matched by name against a drive's volume label; absent integer attributes
    /// read as 0 and an absent image as an empty string.
    /// </summary>
    public class Device
    {
        public Device() { }
        [XmlAttribute]
        public string name;

        [XmlAttribute]
        public string type;

        [XmlAttribute]
        public string path;

        [XmlAttribute]
        public int selectedindex;

        [XmlAttribute]
        public int unselectedindex;

        [XmlAttribute]
        public string image = string.Empty;

    }

    /// <summary>
    /// A help menu heading and its items, read from the same file.
    /// </summary>
    public class HelpMenuSection
    {
        public HelpMenuSection() { }
        [XmlAttribute]
        public string heading;

        [XmlArray]
        public HelpMenuItem[] HelpMenuItems;
    }

    public class HelpMenuItem
    {
        public HelpMenuItem() { }

        [XmlAttribute]
        public string text;

        [XmlAttribute]
        public string url;

        [XmlAttribute]
        public string shortcutKey;
    }
}
