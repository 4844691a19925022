using System.Collections.Generic;
using Hid.Core.Helpers;
using Hid.Core.Helpers.Extensions;
using Hid.Core.Interfaces;
using Hid.Core.Types;

namespace Hid.Core.Messages
{
    /// <summary>
    /// The reply to GetMemoryInfoCommand. Payload: bytes 0-1 the model number, 2-3 how many
    /// customers fit, 4-5 how many are stored, 6-7 how many measurements are stored.
    /// </summary>
    public class MemoryInfoMessage : IDeviceMessage
    {
        public MemoryInfoMessage(List<byte> payload)
        {
            MemoryInfo = new MemoryInfo
            {
                UnitType = (DeviceTypes)payload.ReadUInt16(0),
                TotalCustomers = payload.ReadUInt16(2),
                Customers = payload.ReadUInt16(4),
                Measurements = payload.ReadUInt16(6)
            };
        }

        public MemoryInfo MemoryInfo { get; }
    }
}
