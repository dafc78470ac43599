/*
 * Checks the update and licence clients against servers run on this machine. Each test first
 * rewrites a URL setting in the update library's settings to a free loopback port. The WebCtrl
 * test serves every path on that port with an HttpListener. It then drives a file download and a
 * string download, and cancels both a file and a string request that the server never answers,
 * listening to WebCtrl's internal events through reflection. The licence test hosts LicenseServer
 * on the same kind of port and expects both of its licence calls to be refused with a
 * SoapException.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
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
            // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so
            // the HTTP server can take the port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://localhost:" + port + "/";
            // The settings class is internal to WebCtrl's assembly, so it is found by name.
            // Setting through the ApplicationSettingsBase indexer changes the value in memory
            // only.
            SettingsBase settings = (SettingsBase)typeof(WebCtrl).Assembly.GetType("TALTANOR.Properties.Settings").GetProperty("Default").GetValue(null);
            settings[name] = prefix + path;
            return prefix;
        }

        // WebCtrl's events are internal: the test listens through their add accessors.
        private static void Listen(WebCtrl webCtrl, string name, Delegate handler)
        {
            // GetAddMethod(true) is needed because the add accessor of an internal event is not
            // public.
            typeof(WebCtrl).GetEvent(name, BindingFlags.NonPublic | BindingFlags.Instance).GetAddMethod(true).Invoke(webCtrl, new object[] { handler });
        }

        // Calls as the program's main thread does: a foreground thread, where WebCtrl downloads strings asynchronously.
        private static void OnForegroundThread(ThreadStart call)
        {
            Thread thread = new Thread(call);
            // Join blocks until the call itself returns; its completion events arrive later, so
            // the tests wait on events rather than on the thread.
            thread.Start();
            thread.Join();
        }

        [Fact]
        public void WebCtrlDownloadsFromTheUpdateServerAndReportsCancelAndTheUpdateCheckFlag()
        {
            string prefix = PointSettingAtFreePort("DortatroUpdateServer", "");
            string fileName = Path.Combine(Path.GetTempPath(), "update-test.txt");
            File.Delete(fileName);
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                AutoResetEvent asked = new AutoResetEvent(false);
                // The update server's stand-in: answers every address with its path, but leaves /unanswered waiting.
                new Thread(() =>
                {
                    try
                    {
                        // The loop ends when the listener is disposed and GetContext throws the
                        // HttpListenerException caught below. The thread is a background thread,
                        // so it never keeps the test process alive.
                        while (true)
                        {
                            HttpListenerContext context = server.GetContext();
                            if (context.Request.Url.AbsolutePath == "/unanswered")
                            {
                                // The request is signalled but never answered, which leaves the
                                // download in progress until the test cancels it.
                                asked.Set();
                                continue;
                            }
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
                Assert.Equal("served /updates/list.xml", File.ReadAllText(fileName));

                string reported = null;
                AutoResetEvent raised = new AutoResetEvent(false);
                // The callbacks share one reported string and one AutoResetEvent. Each WaitOne
                // consumes the signal, so every step waits for an event of its own.
                Listen(webCtrl, "StringDownloadCompleted", new WebCtrl.DownloadStringComplete((sender, e, result) => { reported = e.UpdateCheckComplete + " " + result; raised.Set(); }));
                Listen(webCtrl, "DownloadCancelled", new WebCtrl.DownloadCancel((sender, e) => { reported = "cancelled"; raised.Set(); }));
                Listen(webCtrl, "DownloadError", new WebCtrl.DownloadFailed((sender, e, error) => { reported = "error " + error.Message; raised.Set(); }));

                // The true argument must come back as UpdateCheckComplete in the completion event.
                OnForegroundThread(() => webCtrl.GetAsString(prefix + "updates/check.xml", true));
                Assert.True(raised.WaitOne(10000));
                Assert.Equal("True served /updates/check.xml", reported);

                // A cancelled file or string download is reported as cancelled, not as an error.
                foreach (ThreadStart download in new ThreadStart[] { () => webCtrl.GetFile(prefix + "unanswered", fileName), () => OnForegroundThread(() => webCtrl.GetAsString(prefix + "unanswered", false)) })
                {
                    download();
                    // Waiting until the server has the request ensures the cancel hits a download
                    // in flight, not one not yet started.
                    Assert.True(asked.WaitOne(10000));
                    webCtrl.CancelDownload();
                    Assert.True(raised.WaitOne(10000));
                    Assert.Equal("cancelled", reported);
                }
            }
        }

        [Fact]
        public void LicenceServerRefusesGetLicenseAndEnableLicense()
        {
            string prefix = PointSettingAtFreePort("DiagnosticsLicenseUrl", "DiagnosticsLicense.asmx");
            // Disposing the server at the end of the using stops it, so the port is freed whether
            // or not the assertions pass.
            using (new LicenseServer(prefix))
            {
                DiagnosticsLicense client = new DiagnosticsLicense();
                byte[] serial = { 1, 2, 3 };

                // Both calls use the same arguments, with null for the second and third
                // parameters. The test expects the server to refuse each as a SoapException whose
                // message names the method.
                SoapException get = Assert.Throws<SoapException>(() => client.GetLicense(serial, null, null, "code", "client", "app", "new"));
                SoapException enable = Assert.Throws<SoapException>(() => client.EnableLicense(serial, null, null, "code", "client", "app", "new"));

                Assert.StartsWith("GetLicense refused", get.Message);
                Assert.StartsWith("EnableLicense refused", enable.Message);
            }
        }
    }
}
