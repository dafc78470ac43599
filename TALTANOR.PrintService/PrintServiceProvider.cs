/*
 * Exposes the print service to the XtFramework service broker. The provider asks for no other
 * services. On the first IPrintService request it creates a PrintService and returns that same
 * instance afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using DortaTro.XtFramework;
using TALTANOR.PrintService.Interface;

namespace TALTANOR.PrintService
{
    public class PrintServiceProvider : IXtServiceProvider
    {
        #region Member Variables

        IPrintService m_printService;
        List<System.Type> m_requiredServices;
        List<System.Type> m_supportedServices;
        private const string m_serviceProviderName = "PrintServiceProvider";
        #endregion Member Variables

        #region Constructor

        public PrintServiceProvider()
        {
            m_requiredServices = new List<Type>();
            m_supportedServices = new List<Type>();
            // Only IPrintService is advertised, and GetService serves only that interface.
            m_supportedServices.Add(typeof(IPrintService));
        }

        #endregion Constructor

        #region IXtServiceProvider Members

        public string Name
        {
            get { return m_serviceProviderName; }
        }

        public ReadOnlyCollection<System.Type> RequiredServices
        {
            get { return m_requiredServices.AsReadOnly(); }
        }

        public ReadOnlyCollection<System.Type> SupportedServices
        {
            get { return m_supportedServices.AsReadOnly(); }
        }

        /// <summary>
        /// Does nothing, since RequiredServices is empty.
        /// </summary>
        public void Initialize(IXtServiceBroker broker)
        {

        }

        public object GetService(System.Type serviceType)
        {
            object service = null;

            // A request for the provider's own type, or for any type it derives from or
            // implements, returns the provider itself.
            if (serviceType.IsAssignableFrom(this.GetType()))
            {
                service = this;
            }
            else if (serviceType == typeof(IPrintService))
            {
                if (m_printService == null)
                {
                    // Created on first request and then shared by every later caller.
                    m_printService = new PrintService();
                }
                service = m_printService;
            }

            // Unsupported types yield null.
            return service;
        }

        #endregion IXtServiceProvider Members

        #region IDisposable Members

        public void Dispose()
        {
            // The created PrintService is not released here.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}
