/*
 * Wraps a web client for the update feature. Each download request first probes the update server
 * from settings for reachability, then builds a fresh client. On a background thread it downloads
 * a string synchronously; otherwise it starts an async string or file download. The client's
 * completion and progress callbacks become this class's own internal events, with cancellation,
 * error and success reported separately. A failed probe can show a one-time Yes/No prompt, a
 * network address change cancels a running download when the probe fails, and requests made while
 * a download runs are ignored.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TALTANOR.Common;

namespace TALTANOR.Update
{
    public class WebCtrl
    {
        public delegate void DownloadCancel(object sender, EventArgs e);
        public delegate void DownloadFailed(object sender, EventArgs e, Exception error);
        public delegate void DownloadFileComplete(object sender, EventArgs e);
        /// <summary>
        /// Progress handlers get the total size, the bytes received so far and the percentage,
        /// taken straight from the client's progress arguments.
        /// </summary>
        public delegate void DownloadProgressChanged(object sender, EventArgs e, long totalBytes, long bytesRecieved, int percentComplete);
        /// <summary>
        /// The args carry UpdateCheckComplete, which is the fromCheckComplete flag passed to
        /// GetAsString.
        /// </summary>
        public delegate void DownloadStringComplete(object sender, WebCtrlDLStringCompleteEventArgs e, string result);
        public delegate void Downloading(object sender, EventArgs e);

        internal event WebCtrl.Downloading DownloadStarting;
        internal event WebCtrl.DownloadFileComplete FileDownloadCompleted;
        internal event WebCtrl.DownloadStringComplete StringDownloadCompleted;
        internal event WebCtrl.DownloadProgressChanged DownloadProgressUpdated;
        internal event WebCtrl.DownloadCancel DownloadCancelled;
        internal event WebCtrl.DownloadFailed DownloadError;

        /// <summary>
        /// InitClient replaces this with a new instance at construction and before every started
        /// download, so it is not null once the constructor has run.
        /// </summary>
        private ExtendedWebClient m_Client;
        private bool m_DidConnect;
        /// <summary>
        /// Set once the no-connection prompt has been shown; after that
        /// AskContinueWithoutConnection returns true without asking again.
        /// </summary>
        private bool m_PromptShown;

        public WebCtrl()
        {
            // After a network change the handler reruns the reachability probe and cancels a
            // running download if it fails.
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(network_AddressChanged);
            InitClient();
        }

        private void InitClient()
        {
            m_Client = new ExtendedWebClient();
            // NoCacheNoStore sends every request to the server and keeps responses out of the
            // cache, so a repeated check does not get a cached copy.
            m_Client.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            m_Client.Encoding = System.Text.Encoding.UTF8;
            m_Client.UseDefaultCredentials = true;
            m_Client.Timeout = 200000;

            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            // Requests identify themselves by the executing assembly's name, the same user agent
            // the reachability probe sends.
            m_Client.Headers.Add(HttpRequestHeader.UserAgent, assemblyName.Name);

            m_Client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(m_Client_DownloadStringCompleted);
            m_Client.DownloadFileCompleted += new AsyncCompletedEventHandler(m_Client_DownloadFileCompleted);
            m_Client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(m_Client_DownloadProgressChanged);
        }

        public bool HasConnection
        {
            get
            {
                return WebConnectionCheck();
            }
        }

        /// <summary>
        /// Returns the busy status of the underlying WebClient
        /// </summary>
        public bool IsBusy
        {
            get
            {
                if (m_Client == null) return false;
                return m_Client.IsBusy;
            }
        }

        private void network_AddressChanged(object sender, EventArgs e)
        {
            // Only cancels; the client then reports the cancellation through its completion
            // callback, which raises DownloadCancelled.
            if (!WebConnectionCheck()) CancelDownload();
        }

        public void GetAsString(string uriString, bool fromCheckComplete)
        {
            // The try covers both Uri parsing and the whole inner overload, so any exception
            // thrown there, including one from a synchronous download, is logged as an invalid URI
            // and reported as a ConnectFailure through DownloadError.
            try
            {
                GetAsString(new Uri(uriString), fromCheckComplete);
            }
            catch
            {
                Logger.WriteLine(uriString + SR.e_Download_InvalidUri);
                Exception err = new WebException(SR.e_Download_WebClient, WebExceptionStatus.ConnectFailure);
                if (DownloadError != null) DownloadError(this, new EventArgs(), err);
            }
        }

        public void GetAsString(Uri uri, bool fromCheckComplete)
        {
            // WebConnectionCheck returns true when the user chooses to continue or when the thread
            // is a background one, so this branch runs only after a foreground user declines the
            // prompt.
            if (!WebConnectionCheck())
            {
                Exception err = new WebException(SR.e_Download_WebClient, WebExceptionStatus.ConnectFailure);
                if (DownloadError != null) DownloadError(this, new EventArgs(), err);
                return;
            }

            // A call made while the client is busy does nothing and raises no event.
            if (!IsBusy)
            {
                InitClient();
                // On a background thread the download runs synchronously. The async download
                // hands fromCheckComplete to its completion as the user state.
                if (Thread.CurrentThread.IsBackground)
                {
                    // Blocks the calling thread, and DownloadStarting is not raised on this path;
                    // an exception here is not caught in this overload.
                    string result = m_Client.DownloadString(uri);

                    if (StringDownloadCompleted != null)
                    {
                        WebCtrlDLStringCompleteEventArgs args = new WebCtrlDLStringCompleteEventArgs();
                        args.UpdateCheckComplete = fromCheckComplete;
                        StringDownloadCompleted(this, args, result);
                    }
                }
                else
                {
                    m_Client.DownloadStringAsync(uri, fromCheckComplete);
                    // Raised after the request is queued; the result arrives later through
                    // m_Client_DownloadStringCompleted.
                    RaiseDownloadStarting();
                }
            }
        }

        public void GetFile(string uriString, string fileName)
        {
            // Unlike GetAsString, Uri construction is not guarded here, so a malformed string
            // throws to the caller.
            GetFile(new Uri(uriString), fileName);
        }

        public void GetFile(Uri uri, string fileName)
        {
            if (!WebConnectionCheck())
            {
                Exception err = new WebException(SR.e_Download_WebClient, WebExceptionStatus.ConnectFailure);
                if (DownloadError != null) DownloadError(this, new EventArgs(), err);
                return;
            }

            if (!IsBusy)
            {
                InitClient();
                // Completion is reported through m_Client_DownloadFileCompleted and progress
                // through m_Client_DownloadProgressChanged.
                m_Client.DownloadFileAsync(uri, fileName);
                RaiseDownloadStarting();
            }
        }

        public void CancelDownload()
        {
            // CancelAsync is called only while a download is active; the result then arrives as a
            // cancelled completion.
            if (m_Client.IsBusy)
            {
                m_Client.CancelAsync();
            }
        }

        private bool AskContinueWithoutConnection()
        {
            // The prompt appears at most once per instance; every later call returns true, so
            // later failed probes are treated as connected.
            if (!m_PromptShown)
            {
                m_PromptShown = true;
                // Yes means continue without a confirmed connection.
                return MessageBox.Show(Messages.No_Update_Check, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
            }
            return true;
        }

        private bool WebConnectionCheck()
        {
            // Probes the update server URL from settings: one request with a 1000 ms timeout and,
            // if that throws, a second fresh request with a 10000 ms timeout.
            HttpWebRequest oRequest = null;
            HttpWebResponse oResponse = null;
            try
            {
                AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
                oRequest = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.DortatroUpdateServer);
                oRequest.UserAgent = assemblyName.Name;
                oRequest.KeepAlive = false;
                oRequest.Timeout = 1000;
                try
                {
                    // Whether or not this succeeds, GetResponse is called again below on whichever
                    // request oRequest then holds.
                    oResponse = (HttpWebResponse)oRequest.GetResponse();
                }
                catch
                {
                    oRequest = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.DortatroUpdateServer);
                    oRequest.UserAgent = assemblyName.Name;
                    oRequest.KeepAlive = false;
                    oRequest.Timeout = 10000;
                }

                // If this throws, the outer catch decides the result.
                oResponse = (HttpWebResponse)oRequest.GetResponse();

                return true;
            }
            catch (Exception)
            {
                // On a background thread the result is true whatever the user answers, since the
                // prompt's answer is discarded.
                if (Thread.CurrentThread.IsBackground)
                {
                    m_DidConnect = true;
                    AskContinueWithoutConnection();
                    return true;
                }
                else
                {
                    if (AskContinueWithoutConnection())
                    {
                        m_DidConnect = true;
                        return true;
                    }
                    m_DidConnect = false;
                    return false;
                }
            }
            finally
            {
                // Runs on every path, aborting the request and closing any response so the probe
                // holds no connection open.
                if (oRequest != null)
                {
                    oRequest.Abort();
                    oRequest = null;
                }

                if (oResponse != null)
                {
                    oResponse.Close();
                    oResponse = null;
                }
            }
        }

        private void RaiseDownloadStarting()
        {
            // Handlers get null instead of an EventArgs instance.
            if (DownloadStarting != null) DownloadStarting(this, null);
        }

        private void RaiseDownloadCancelled()
        {
            if (DownloadCancelled != null) DownloadCancelled(this, null);
        }

        private void m_Client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Cancelled is checked before Error, as a cancelled download carries both (a
            // RequestCanceled WebException).
            if (e.Cancelled)
            {
                RaiseDownloadCancelled();
            }
            else
            {
                if (e.Error != null)
                {
                    if (DownloadError != null) DownloadError(this, e, e.Error);
                }
                else
                {
                    // The unboxing cast holds because DownloadStringAsync was given the bool
                    // fromCheckComplete as its user state.
                    if (StringDownloadCompleted != null) StringDownloadCompleted(this, new WebCtrlDLStringCompleteEventArgs { UpdateCheckComplete = (bool)e.UserState }, e.Result);
                }
            }
        }

        private void m_Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Same order as the string handler: cancellation first, then error, then success.
            if (e.Cancelled)
            {
                RaiseDownloadCancelled();
            }
            else
            {
                if (e.Error != null)
                {
                    if (DownloadError != null) DownloadError(this, e, e.Error);
                }
                else
                {
                    if (FileDownloadCompleted != null) FileDownloadCompleted(this, e);
                }
            }
        }

        private void m_Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The client's own progress args are passed on as the EventArgs.
            if (DownloadProgressUpdated != null) DownloadProgressUpdated(this, e, e.TotalBytesToReceive, e.BytesReceived, e.ProgressPercentage);
        }
    }
}
