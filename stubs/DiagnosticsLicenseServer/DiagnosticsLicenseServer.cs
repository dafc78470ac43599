// Stand-in for the vendor's licence server, the SOAP service that DiagnosticsLicense (005 wsdl.cs)
// calls. It grants nothing: every request, GetLicense and EnableLicense alike, is answered with a
// SOAP fault that refuses it. Run: mono DiagnosticsLicenseServer.exe [http://localhost:8081/]
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace DiagnosticsLicenseServer
{
    public class LicenseServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public LicenseServer(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                Refuse(context);
            }
        }

        private static void Refuse(HttpListenerContext context)
        {
            // The operation is the last part of the SOAPAction header, e.g. ".../GetLicense".
            string action = (context.Request.Headers["SOAPAction"] ?? "request").Trim('"');
            string operation = action.Substring(action.LastIndexOf('/') + 1);
            string fault = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>"
                + "<faultcode>soap:Client</faultcode>"
                + "<faultstring>" + SecurityElement.Escape(operation) + " refused: this licence server grants no licence.</faultstring>"
                + "<detail />"
                + "</soap:Fault></soap:Body></soap:Envelope>";
            byte[] body = Encoding.UTF8.GetBytes(fault);
            // The request is read to its end before the answer, so the client never writes into a closed connection.
            new StreamReader(context.Request.InputStream).ReadToEnd();
            context.Response.StatusCode = 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8081/";
            using (new LicenseServer(prefix))
            {
                Console.WriteLine("Licence server stand-in refusing every request at " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
