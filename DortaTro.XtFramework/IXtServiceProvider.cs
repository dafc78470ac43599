using System;
using System.Collections.ObjectModel;

namespace DortaTro.XtFramework
{
    /// <summary>
    /// A provider of services that the host's broker registers and initializes. GetService answers
    /// for the types listed in SupportedServices.
    /// </summary>
    public interface IXtServiceProvider : IServiceProvider, IDisposable
    {
        string Name { get; }
        ReadOnlyCollection<Type> RequiredServices { get; }
        ReadOnlyCollection<Type> SupportedServices { get; }
        void Initialize(IXtServiceBroker broker);
    }
}
