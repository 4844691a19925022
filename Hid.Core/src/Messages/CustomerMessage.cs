using System.Collections.Generic;
using Hid.Core.Interfaces;

namespace Hid.Core.Messages
{
    /// <summary>
    /// The reply to GetCustomerPart2Command: one stored customer record, kept as it came.
    /// </summary>
    public class CustomerMessage : IDeviceMessage
    {
        public CustomerMessage(List<byte> payload)
        {
            Payload = payload;
        }

        public List<byte> Payload { get; }
    }
}
