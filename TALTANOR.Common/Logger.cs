/*
 * Appends timestamped lines to a file named Logger.txt inside a shared application-data subfolder,
 * and deletes that file on request. Both methods rebuild the same folder path and return quietly
 * when the folder is absent, so nothing is logged until something else creates that folder.
 */
using System;
using System.IO;

namespace TALTANOR.Common
{
    public class Logger
    {
        public static void WriteLine(string message)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);            
            folder = Path.Combine(folder, CommonResources.CommAppDataFolder);
            if (!Directory.Exists(folder)) { 
                return; 
            }
            // Month/day/year and then 24-hour time from local time, each part zero-padded to two
            // digits and the year to four.
            string timeString = string.Format("{0:d2}/{1:d2}/{2:d4} {3:d2}:{4:d2}:{5:d2}",
                                             DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            FileInfo file = new FileInfo(folder + @"\Logger.txt");
            string logMessage = string.Empty;
            // Each record is the timestamp, a pipe, the message and the platform newline, so a
            // message holding its own newlines spans several lines.
            logMessage = string.Format("{0}|{1}{2}", timeString, message, Environment.NewLine);
            if (!file.Exists)
            {
                using (StreamWriter writer = file.CreateText())
                {
                    writer.Write(logMessage);
                }                
            }
            else
            {
                // Append message to existing file.
                using (StreamWriter writer = file.AppendText())
                {
                    writer.Write(logMessage);
                }
            }
        }
        public static void Reset()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            folder = Path.Combine(folder, CommonResources.CommAppDataFolder);
            if (!Directory.Exists(folder))
            {
                return;
            }
            FileInfo file = new FileInfo(folder + @"\Logger.txt");
            if (file.Exists)
            {
                // Clearing the attributes first lets a read-only log file be deleted as well.
                file.Attributes = FileAttributes.Normal;
                file.Delete();
            }
        }
    }
}
