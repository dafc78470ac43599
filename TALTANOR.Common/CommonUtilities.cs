/*
 * Static helpers that check for and control companion programs and compare files. The OUS checks
 * look for an executable under the application base folder and for a process with exactly that
 * name. The autostart helpers detect the autostart process by a substring match on process names,
 * start it hidden from the base folder when it is absent and kill it when present, logging each
 * outcome. CompareFileChecksums decides whether two files have the same content by their SHA-256
 * hashes.
 */
using System.Linq;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;





namespace TALTANOR.Common
{
    public static class CommonUtilities
    {
        public static int MAX_STRING_SIZE = 300;

        private static string SSCAUTOSTART = "ShopStreamConnectAutoStart";
        
        private static string SCANBAYDLL = @"C:\DSS\ScanBayDSS.dll";

		private static string OUSAPP = "OUS";
		/// <summary>
		/// Looks for OUS.exe in the TALTANOR.OUS subfolder of the application base directory. Any
		/// exception while checking counts as not installed.
		/// </summary>
		public static bool OUSInstalled {
			get {
				try
				{
					string ousPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TALTANOR.OUS");
					string ousFile = Path.Combine(ousPath, OUSAPP + ".exe");
					return File.Exists(ousFile);
				}
				catch
				{
				}
				return false;
			}
		}
		public static bool OUSRunning {
			get {
				var processes = System.Diagnostics.Process.GetProcesses();
				foreach (var process in processes)
				{
					// The name is compared whole, in any case, so only OUS itself counts as running.
					if (process.ProcessName.Equals(OUSAPP, StringComparison.InvariantCultureIgnoreCase)) {
						return true;
					}
				}

				return false;
			}
		}

        public static bool isScanBayInstalled()
        {
            // Checks a fixed absolute path, so the result does not depend on the application
            // folder.
            return File.Exists(SCANBAYDLL);
        }

        public static bool isTALTANORAutoStartRunning()
        {
            var processes = System.Diagnostics.Process.GetProcesses();
            foreach (var process in processes)
            {
                // Substring match, case-sensitive, so any process whose name contains the
                // autostart name counts as running.
                if (process.ProcessName.Contains(SSCAUTOSTART))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool startTALTANORAutoStart()
        {
            try
            {
                // Returns true only when a new process was started; an already running one, or a
                // failure to start, gives false.
                if (!isTALTANORAutoStartRunning())
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    // Resolved against the application base directory, whatever the working
                    // directory.
                    p.StartInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SSCAUTOSTART);
                    // Hidden asks for the started program to show no window.
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    p.Start();
                    Logger.WriteLine("CommonUtilities.startTALTANORAutoStart(): ShopStreamConnectAutoStart was started.");
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteLine("CommonUtilities.startTALTANORAutoStart(): An error occurred while trying to start " + SSCAUTOSTART + " " + ex.Message);
            }

            return false;
        }

        public static bool stopTALTANORAutoStart()
        {
            try
            {
                if (isTALTANORAutoStartRunning())
                {
                   
                    // Every process with that exact name is killed, not just the first; if a Kill
                    // throws, the loop stops and false is returned, though earlier processes may
                    // already be gone.
                    foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcessesByName(SSCAUTOSTART))
                    {
                        if (p.ProcessName.Contains(SSCAUTOSTART))
                        {
                            p.Kill();
                        }
                    }

                    Logger.WriteLine("CommonUtilities.stopTALTANORAutoStart(): ShopStreamConnectAutoStart was stopped.");
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Logger.WriteLine("CommonUtilities.stopTALTANORAutoStart(): An error occurred while trying to stop " + SSCAUTOSTART + " " + ex.Message);
            }

            // Also reached when nothing was running, so false covers both that case and a failure.
            return false;
        }

        public static Boolean CompareFileChecksums(String file1, String file2)
        {
            String checksum1, checksum2;
            // Exceptions from opening or reading either file are not caught and reach the caller.
            using (var stream = File.OpenRead(file1))
            {
                using (var sha256 = new SHA256Managed())
                {
                    var result = sha256.ComputeHash(stream);
                    // Hash bytes become an uppercase hex string: bytes 0A 1B give 0A-1B, then 0A1B
                    // after the hyphens are removed; equal strings mean equal hashes.
                    checksum1 = BitConverter.ToString(result).Replace("-", String.Empty);
                }
            }
            using (var stream = File.OpenRead(file2))
            {
                using (var sha256 = new SHA256Managed())
                {
                    var result = sha256.ComputeHash(stream);
                    checksum2 = BitConverter.ToString(result).Replace("-", String.Empty);
                }
            }
            if (checksum1 == checksum2)
            {
                return true;

            }
            else
            {
                return false;

            }
        }

    }
     //end CommonUtilities
}
