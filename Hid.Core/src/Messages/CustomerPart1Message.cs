using System.Collections.Generic;
using Hid.Core.Helpers.Extensions;
using Hid.Core.Interfaces;

namespace Hid.Core.Messages
{
    /// <summary>
    /// The reply to GetCustomerPart1Command. Payload: bytes 0-1 the index of a stored customer.
    /// </summary>
    public class CustomerPart1Message : IDeviceMessage
    {
        public CustomerPart1Message(List<byte> payload)
        {
            Index = payload.ReadUInt16(0);
        }

        public int Index { get; }
    }
}
