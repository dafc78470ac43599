/*
 * Copies all the providers into the list before calling Initialize on any of them. A provider that
 * calls GetProvidersOf during its own Initialize therefore already sees every provider, including
 * those later in the array.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DortaTro.XtFramework
{
    /// <summary>
    /// Registers the host's service providers, initializes each with the broker once all are
    /// registered, and disposes them with itself.
    /// </summary>
    public class XtServiceBroker : IXtServiceBroker, IDisposable
    {
        private List<IXtServiceProvider> m_providers;

        public XtServiceBroker(params IXtServiceProvider[] providers)
        {
            m_providers = new List<IXtServiceProvider>(providers);
            foreach (IXtServiceProvider provider in m_providers)
            {
                provider.Initialize(this);
            }
        }

        public ReadOnlyCollection<IXtServiceProvider> GetProvidersOf(Type serviceType)
        {
            // Matches by Contains on each provider's SupportedServices and keeps registration
            // order. A type that no provider lists gives an empty collection rather than null.
            return m_providers.FindAll(delegate(IXtServiceProvider provider) { return provider.SupportedServices.Contains(serviceType); }).AsReadOnly();
        }

        public void Dispose()
        {
            foreach (IXtServiceProvider provider in m_providers)
            {
                provider.Dispose();
            }
        }
    }
}
