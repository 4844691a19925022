using System.Collections.Generic;
using Hid.Core.Helpers.Extensions;
using Hid.Core.Interfaces;
using Hid.Core.Types;

namespace Hid.Core.Messages
{
    /// <summary>
    /// The reply to GetInfoCommand. Payload: bytes 0-1 the model number.
    /// </summary>
    public class InfoMessage : IDeviceMessage
    {
        public InfoMessage(List<byte> payload)
        {
            DeviceInfo = new DeviceInfo { UnitType = payload.ReadUInt16(0) };
        }

        public DeviceInfo DeviceInfo { get; }
    }
}
