using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using DiagnosticsLicenseServer;
using TALTANOR.Update;
using Xunit;

namespace Tests
{
    public class UpdateAndLicenseTests
    {
        // Points one of TALTANOR's settings at a free port on this machine and returns its address.
        private static string PointSettingAtFreePort(string name, string path)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://localhost:" + port + "/";
            SettingsBase settings = (SettingsBase)typeof(WebCtrl).Assembly.GetType("TALTANOR.Properties.Settings").GetProperty("Default").GetValue(null);
            settings[name] = prefix + path;
            return prefix;
        }

        [Fact]
        public void GetFileDownloadsFromTheUpdateServerToDisk()
        {
            string prefix = PointSettingAtFreePort("DortatroUpdateServer", "");
            string fileName = Path.Combine(Path.GetTempPath(), "update-test.txt");
            File.Delete(fileName);
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                // The update server's stand-in: answers every address with its path.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext context = server.GetContext();
                            byte[] body = Encoding.UTF8.GetBytes("served " + context.Request.Url.AbsolutePath);
                            context.Response.OutputStream.Write(body, 0, body.Length);
                            context.Response.Close();
                        }
                    }
                    catch (HttpListenerException)
                    {
                    }
                }) { IsBackground = true }.Start();

                WebCtrl webCtrl = new WebCtrl();
                webCtrl.GetFile(prefix + "updates/list.xml", fileName);
                while (webCtrl.IsBusy) Thread.Sleep(20);
            }

            Assert.Equal("served /updates/list.xml", File.ReadAllText(fileName));
        }

        [Fact]
        public void LicenceServerRefusesGetLicenseAndEnableLicense()
        {
            string prefix = PointSettingAtFreePort("DiagnosticsLicenseUrl", "DiagnosticsLicense.asmx");
            using (new LicenseServer(prefix))
            {
                DiagnosticsLicense client = new DiagnosticsLicense();
                byte[] serial = { 1, 2, 3 };

                SoapException get = Assert.Throws<SoapException>(() => client.GetLicense(serial, null, null, "code", "client", "app", "new"));
                SoapException enable = Assert.Throws<SoapException>(() => client.EnableLicense(serial, null, null, "code", "client", "app", "new"));

                Assert.StartsWith("GetLicense refused", get.Message);
                Assert.StartsWith("EnableLicense refused", enable.Message);
            }
        }
    }
}
