/*
 * Keeps one machine-wide set of receipt preferences (shop name, address, phones, messages, header
 * switch, an identifier) and persists it as XML in a file under the common application data
 * folder. Preferences exposes the shared object. LoadApplicationPreferences either reads the file,
 * which replaces that shared object with a freshly deserialized one, or creates the file and
 * writes the current values as defaults. SaveApplicationPreferences writes the object it is called
 * on. Both paths find the file through getFileInfo, which also creates its folder, and
 * getShopHeader turns the stored values into the text printed above a receipt.
 */
using System.Xml.Serialization;

using TALTANOR.Common.Properties;

using System;
using System.Text;
using System.IO;

namespace TALTANOR.Common
{
    /// <summary>
    ///  Preferences that can be set at the Machine level.  This is saved to %ALLUSERPROFILE%.
    /// Currently this will just have shop information that will need to be printed with receipts.
    /// </summary>
    [Serializable]
    public class ApplicationPreferences
    {
        /// <summary>
        /// Created eagerly with the field defaults below; a successful load swaps in a different
        /// object, so references taken before the load keep the old values.
        /// </summary>
        private static ApplicationPreferences instance = new ApplicationPreferences();

        /// <summary>
        /// Preferences that can be set at the Machine level.
        /// </summary>
        public static ApplicationPreferences Preferences
        {
            get
            {
                return instance;
            }
        }

        private string _version = CommonSettings.Default.version;

        private bool _printheader = false;

        /// <summary>
        /// Written as an attribute of the root element; when a loaded file lacks it, the default
        /// from the application settings stays, because the serializer builds the object through
        /// the constructor and field initializers before applying what the file holds.
        /// </summary>
        [XmlAttribute]
        public string sscversion
        {
            get
            {
                return _version;
            }
            set 
            { 
                _version = value;
            }
        }

        /// <summary>
        /// Defaults to true, which is also the value after loading a file that has no entry for it.
        /// </summary>
        private bool _autostart = true;
        public bool AutoStart
        {
            get
            {
                return _autostart;
            }

            set
            {
                _autostart = value;
            }
        }

        public bool PrintShopHeader
        {
            get
            {
                return _printheader;
            }

            set { _printheader = value; }
        }

        /// <summary>
        /// The shop text fields start as empty strings, not null, so a fresh object already gives
        /// defined results in getShopHeader.
        /// </summary>
        private string _shopName = "";

        public string ShopName
        {
            get
            {
                return _shopName;
            }

            set { _shopName = value; }
        }


        private string _shopAddress1 = "";

        public string ShopAddress1
        {
            get
            {
                return _shopAddress1;
            }

            set { _shopAddress1 = value; }
        }

        private string _shopAddress2 = "";

        public string ShopAddress2
        {
            get
            {
                return _shopAddress2;
            }

            set { _shopAddress2 = value; }
        }

        private string _shopCity = "";

        public string ShopCity
        {
            get
            {
                return _shopCity;
            }

            set { _shopCity = value; }
        }

        private string _shopStateProvince = "";

        public string ShopStateProvince
        {
            get
            {
                return _shopStateProvince;
            }

            set { _shopStateProvince = value; }
        }

        private string _shopZipPostalCode = "";

        public string ShopZipPostalCode
        {
            get
            {
                return _shopZipPostalCode;
            }

            set { _shopZipPostalCode = value; }
        }

        private string _shopPhone1 = "";

        public string ShopPhone1
        {
            get
            {
                return _shopPhone1;
            }

            set { _shopPhone1 = value; }
        }

        private string _shopPhone2 = "";

        public string ShopPhone2
        {
            get
            {
                return _shopPhone2;
            }

            set { _shopPhone2 = value; }
        }

        private string _shopMessage1 = "";

        public string ShopMessage1
        {
            get
            {
                return _shopMessage1;
            }

            set { _shopMessage1 = value; }
        }

        private string _shopMessage2 = "";

        public string ShopMessage2
        {
            get
            {
                return _shopMessage2;
            }

            set { _shopMessage2 = value; }
        }

        private string _shopMessage3 = "";

        public string ShopMessage3
        {
            get
            {
                return _shopMessage3;
            }

            set { _shopMessage3 = value; }
        }


        private string _guid = "";

        /// <summary>
        /// A per machine unique identifier
        /// </summary>
        public string MID
        {
            get
            {
                return _guid;
            }

            set { _guid = value; }
        }

        private ApplicationPreferences()
        {
        }


        /// <summary>
        /// Loads the last saved or default preferences that were set 
        /// </summary>
        /// <returns></returns>
        public bool LoadApplicationPreferences()
        {
            // getFileInfo returns null when the folder cannot be found or created, and the load
            // then reports false.
            FileInfo machinePrefInfo=getFileInfo();
            if (machinePrefInfo != null)
            {
                if(machinePrefInfo.Exists)
                {
                    return deserializeAppPreferences(machinePrefInfo);
                }
                else
                {
                    //create an empty file and write default values to the file
                    FileStream fs=null;
                    try
                    {
                        // Creating and closing an empty file first means a failure to create it is
                        // logged and reported before any serialization is tried.
                        fs=machinePrefInfo.Create();
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLine("ApplicationPreferences.LoadApplicationPreferences(): An error occurred when attempting to create default application preferences file " + ex.Message);
                        return false;
                    }
                    finally
                    {
                        if (fs != null)
                            fs.Close();
                    }

                    // Writes this object's current values, the defaults on a first run, into the
                    // new file; the result of that write becomes the load result.
                    return serializeAppPrefereces();
                }
            }
            else
            {
                return false;
            }
        }

        public bool SaveApplicationPreferences()
        {
            // Overwrites the whole file with this object's values; returns false, with the error
            // logged, if the file cannot be located or written.
            return serializeAppPrefereces();
        }

        private bool deserializeAppPreferences(FileInfo userPrefInfo)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ApplicationPreferences));
            FileStream fs = null;
            try
            {                
                //open file stream and deserialize..
                fs = userPrefInfo.OpenRead();
                // On success the shared instance is replaced by the new object; on failure it is
                // left as it was and false is returned.
                instance = (serializer.Deserialize(fs) as ApplicationPreferences);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("ApplicationPreferences.deserializeUserPreferences: An error occurred when reading application preferences " + ex.Message);
                return false;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return true;
        }

        private bool serializeAppPrefereces()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ApplicationPreferences));
            
            FileInfo machinePrefInfo = getFileInfo();
            if (machinePrefInfo == null)
                return false;

            TextWriter writer=null;
            try
            {
                // append is false, so the file is truncated and rewritten as UTF-8 on every save.
                writer = new StreamWriter(machinePrefInfo.FullName, false, Encoding.UTF8);
                serializer.Serialize(writer, this);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("ApplicationPreferences.serializeUserPrefereces: An error occurred when saving application preferences " + ex.Message);
                return false;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
            return true;
        }


        private FileInfo getFileInfo()
        {
            try
            {
                // Builds the path from the machine-wide common application data folder and two
                // resource names; the folder is created if missing, but the file itself need not
                // exist.
                string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                dirPath = Path.Combine(dirPath, CommonResources.CommAppDataFolder);
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                return new FileInfo(Path.Combine(dirPath, CommonResources.CommAppPreferencesFile));
            }
            catch(Exception ex)
            {
                Logger.WriteLine("ApplicationPreferences.getFileInfo(): An error occurred when attempting to locate the application preferences " + ex.Message);
            }

            // Reached only after an exception, which has already been logged.
            return null;
        }

        public string getShopHeader()
        {
            string strReceipt = "";

            // With the header switched off the result is the empty string and no other field is
            // read.
            if (!_printheader) //no prints required
            {
                return strReceipt;
            }


            string citySeparator = " ";
            string stateSeparator = " ";
            string phoneSeparator = " ";

            // Date and time follow the current culture's short date and short time patterns,
            // joined by a space, and show the moment of the call.
            string format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            strReceipt += DateTime.Now.ToString(format) + Environment.NewLine;
            strReceipt += _shopName + Environment.NewLine;

            if (_shopAddress1 != null)
            {
                strReceipt += _shopAddress1 + Environment.NewLine;

            }

            if (!string.IsNullOrEmpty(_shopAddress2))
            {
                strReceipt += _shopAddress2 + Environment.NewLine;

            }

            // Written unless all three are null, so with the empty-string defaults it normally
            // appears. Separators after empty parts are dropped: city Springfield, empty state and
            // zip 12345 give Springfield 12345; empty city, state ON and zip K1A give ON K1A.
            if (_shopCity != null || _shopStateProvince != null || _shopZipPostalCode != null)
            {
                if(_shopCity.Length==0)
                {
                    citySeparator="";
                }

                if(_shopStateProvince.Length==0)
                {
                    stateSeparator="";
                }
                strReceipt += _shopCity +citySeparator  + _shopStateProvince + stateSeparator + _shopZipPostalCode + Environment.NewLine;
            }

            // Only the separator after the first phone is dropped when it is empty: empty and 555
            // give 555, while 555 and empty give 555 followed by a trailing space.
            if (_shopPhone1 != null || _shopPhone2 != null)
            {
                if(_shopPhone1.Length==0)
                {
                    phoneSeparator="";
                }
                strReceipt += _shopPhone1 + phoneSeparator+ _shopPhone2 + Environment.NewLine;
            }

            // Each message line is added whenever it is not null, so empty messages still add
            // blank lines.
            if (_shopMessage1 != null)
            {
                strReceipt += _shopMessage1 + Environment.NewLine;

            }

            if (_shopMessage2 != null)
            {
                strReceipt += _shopMessage2 + Environment.NewLine;

            }

            if (_shopMessage3 != null)
            {
                strReceipt += _shopMessage3 + Environment.NewLine;

            }
            return strReceipt;
        }
    }
}
