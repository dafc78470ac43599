/*
 * Subclasses WebClient so that each request it builds gets this client's Timeout value in
 * milliseconds, which is copied onto the request when GetWebRequest creates it.
 */
using System;
using System.Net;

namespace TALTANOR.Update
{
    public class ExtendedWebClient : System.Net.WebClient
    {
        private int timeout;
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }
        public ExtendedWebClient()
        {
            // The default is 100000 ms. A later change to Timeout only reaches requests created
            // after that change.
            this.Timeout = 100000;
        }
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (request != null)
            {
                request.Timeout = this.Timeout;
            }
            return request;
        }
    }
}
