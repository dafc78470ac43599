/*
 * Checks two CommonUtilities helpers on a Unix-like host. A running process named housekeeper must
 * not count as OUS, and the auto-start program must start from the test assembly's folder even
 * while the working directory points elsewhere.
 */
using System;
using System.Diagnostics;
using System.IO;
using TALTANOR.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shared helpers that look for and start the workshop's companion programs.
    /// </summary>
    public class CommonTests
    {
        [Fact]
        public void OusIsFoundByItsOwnNameAndTheAutoStartIsStartedFromTheProgramsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "common-" + Guid.NewGuid().ToString("N"));
            string autoStart = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ShopStreamConnectAutoStart");
            string workingFolder = Environment.CurrentDirectory;
            Directory.CreateDirectory(folder);
            // Copied under that name, sleep gives a process that lives through the test's 30
            // seconds.
            File.Copy("/bin/sleep", Path.Combine(folder, "housekeeper"));
            File.Copy("/bin/true", autoStart);
            using (Process other = Process.Start(Path.Combine(folder, "housekeeper"), "30"))
            {
                try
                {
                    Assert.False(CommonUtilities.OUSRunning);

                    // The working folder holds no auto-start program, so success means it was
                    // found in the base directory.
                    Environment.CurrentDirectory = folder;
                    Assert.True(CommonUtilities.startTALTANORAutoStart());
                }
                finally
                {
                    Environment.CurrentDirectory = workingFolder;
                    other.Kill();
                    File.Delete(autoStart);
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
