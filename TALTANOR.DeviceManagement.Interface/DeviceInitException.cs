/*
 * Exception for device initialization failures that carries a DeviceType string beside the message
 * and inner exception. Every constructor sets DeviceType to "None", so it reads "None" until
 * assigned through its public setter.
 */
using System;

namespace TALTANOR.DeviceManagement.Interface
{
    public class DeviceInitException : Exception
    {
        public string DeviceType
        {
            get;
            set;
        }

        public DeviceInitException()
        {
            DeviceType = "None";
        }

        public DeviceInitException(string message)
            : base(message)
        {
            DeviceType = "None";
        }

        public DeviceInitException(string message, Exception innerException)
            : base(message, innerException)
        {
            DeviceType = "None";
        }
    }
}
