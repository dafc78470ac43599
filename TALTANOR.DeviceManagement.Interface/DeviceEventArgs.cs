/*
 * Event payload that carries a single device, set at construction and exposed read-only through
 * Device.
 */
using System;

namespace TALTANOR.DeviceManagement.Interface
{
    public class DeviceEventArgs : EventArgs
    {
        private IDevice m_device;
        public IDevice Device
        {
            get
            {
                return m_device;
            }
        }

        /// <summary>
        /// Stores the argument without a null check.
        /// </summary>
        public DeviceEventArgs(IDevice device)
        {
            m_device = device;
        }
    }
}
