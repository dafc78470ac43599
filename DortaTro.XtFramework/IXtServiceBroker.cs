using System;
using System.Collections.ObjectModel;

namespace DortaTro.XtFramework
{
    /// <summary>
    /// Hands the registered service providers to the modules that need them.
    /// </summary>
    public interface IXtServiceBroker
    {
        /// <summary>
        /// The registered providers whose SupportedServices hold the type; never null.
        /// </summary>
        ReadOnlyCollection<IXtServiceProvider> GetProvidersOf(Type serviceType);
    }
}
