/*
 * Exposes a single IDeviceConnectionWatcher through the IXtServiceProvider contract. The watcher
 * is a DortatroDeviceController, created and started only when GetService is first asked for that
 * interface. Later requests return the same instance. Dispose stops the watcher only if one was
 * created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DortaTro.XtFramework;
using TALTANOR.DeviceManagement.Interface;

namespace TALTANOR.DeviceManagement
{
    /// <summary>
    /// Service that provides the device connection watcher.
    /// </summary>
    public class DortatroDeviceWatcherService : IXtServiceProvider
    {
        // Member variables
        IDeviceConnectionWatcher m_deviceConnectionWatcher = null;

        /// <summary>
        /// Default Construstor
        /// </summary>
        public DortatroDeviceWatcherService()
        {
        }

        /// <summary>
        /// Lazily creates and starts the watcher, so device discovery does not begin until some
        /// caller asks for the service.
        /// </summary>
        IDeviceConnectionWatcher GetConnectionWatcher()
        {
            if (m_deviceConnectionWatcher == null)
            {
                m_deviceConnectionWatcher = new DortatroDeviceController();
                m_deviceConnectionWatcher.Start();   // <-- initialize and discover all attached devices
            }

            return m_deviceConnectionWatcher;
        }

        #region IXtServiceProvider Members


        public virtual void Initialize(IXtServiceBroker broker)
        {
            // intentionally blank
        }

        public virtual string Name
        {
            get { return "DortatroDeviceWatcherService"; }
        }


        public virtual ReadOnlyCollection<Type> RequiredServices
        {
            // An empty list: this provider depends on no other services.
            get { return new List<Type>(0).AsReadOnly(); }
        }

        public virtual ReadOnlyCollection<Type> SupportedServices
        {
            get
            {
                // Lists the interface type that GetService answers for.
                return new ReadOnlyCollection<Type>(new List<Type>(new Type[]
                {
                    typeof(IDeviceConnectionWatcher)
                }));
            }
        }

        public virtual object GetService(Type serviceType)
        {
            // Only an exact match on IDeviceConnectionWatcher returns the watcher; any other type,
            // including a derived or related interface, returns null.
            if ( serviceType == typeof(IDeviceConnectionWatcher))
                return GetConnectionWatcher();

            return null;
        }

        #endregion

        #region IDisposable Members

        private bool m_disposed;
        public bool Disposed { get { return m_disposed; } }

        public virtual void Dispose()
        {
            // The flag makes repeated Dispose calls harmless, so Stop runs at most once.
            if (m_disposed == false)
            {
                m_disposed = true;

                // clean-up
                if (m_deviceConnectionWatcher != null)
                {
                    m_deviceConnectionWatcher.Stop();
                }
            }
        }
        #endregion
    }
}
