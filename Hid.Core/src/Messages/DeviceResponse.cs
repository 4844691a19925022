using System.Collections.Generic;

namespace Hid.Core.Messages
{
    /// <summary>
    /// The data of one reply, gathered from its input reports. LengthTotal is the declared payload
    /// length in bytes (the frame's byte 5 counts 16-bit words); the reply is complete once Payload
    /// holds that many bytes.
    /// </summary>
    public class DeviceResponse
    {
        public int LengthTotal { get; set; }
        public List<byte> Payload { get; } = new List<byte>();
    }
}
