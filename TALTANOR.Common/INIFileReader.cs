using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace TALTANOR.Common
{
    /// <summary>
    /// Reads and writes one INI file through the Win32 private profile functions. The file is kept
    /// read-only and hidden between writes.
    /// </summary>
    public class INIFileReader
    {

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
            string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
             string key, string def, StringBuilder retVal,
            int size, string filePath);

        public string path;

        //Use Default Constructor if there is no file already written
        public INIFileReader()
        {
            // With an empty path, setting the attributes after the write throws, so IniWriteValue
            // fails until path is set.
            path = "";
        }

        public INIFileReader(String INIPath)
        {
            path = INIPath;
        }


        /// <summary>
        /// Write Data to the INI File
        /// </summary>
        /// <PARAM name="Section"></PARAM>
        /// Section name
        /// <PARAM name="Key"></PARAM>
        /// Key Name
        /// <PARAM name="Value"></PARAM>
        /// Value Name
        public void IniWriteValue(string Section, string Key, string Value)
        {
            //Make sure the file is set as writable since on the first write, we are creating 
            //The file - only read-only once the file is created

            if (File.Exists(path))
                SetToReadWrite();
            // The attributes of an existing file are cleared before the write and restored after
            // it. If clearing fails, the exception stops the write.
            WritePrivateProfileString(Section, Key, Value, path);
            SetToReadOnly();
        }

        /// <summary>
        /// Read Data Value From the Ini File
        /// </summary>
        /// <PARAM name="Section"></PARAM>
        /// <PARAM name="Key"></PARAM>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            // The buffer holds 255 characters including the terminator, so values over 254
            // characters are truncated. A missing section or key yields the default, an empty
            // string.
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(Section, Key, "", temp,
                                            255, path);
            return temp.ToString();

        }//end IniReadValue

        private void SetToReadWrite()
        {
            try
            {
                File.SetAttributes(path, FileAttributes.Normal);
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to set file attributes to read/write. File: " + path, ex);
            }
        }

        private void SetToReadOnly()
        {
            try
            {
                // Replaces all other attributes the file had with exactly read-only, hidden and
                // archive.
                File.SetAttributes(path, FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to set file attributes to read only. File: " + path, ex);
            }
        }
    }
}
