using System;

namespace Hid.Core.Exceptions
{
    /// <summary>
    /// The device did not answer in time, or the connection to it broke.
    /// </summary>
    public class DeviceException : Exception
    {
        public DeviceException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
