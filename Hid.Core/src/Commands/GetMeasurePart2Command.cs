/*
 * Collects measurement data over several replies. Each complete payload is appended to buffer, and
 * an OnlineViewMessage is built from everything gathered so far.
 */
using Hid.Core.Interfaces;
using Hid.Core.Messages;
using System.Collections.Generic;

namespace Hid.Core.Commands
{
    public class GetMeasurePart2Command : BaseDeviceCommand
    {
       public List<byte> buffer;
        public GetMeasurePart2Command()
            : base(BaseDeviceCommand.CommandGetMeasurePart2)
        {
            ReceiveFromDevice = 0;
            this.buffer = new List<byte>();
        }

        protected override byte[] GetPayloadBytes()
        {
            return new byte[] { 0, 0, 0, 0 };
        }

        public override IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            if (response.Payload.Count != response.LengthTotal)
                return null;
            // The list lives as long as the command, so reusing the same instance keeps appending
            // to the earlier data.
            this.buffer.AddRange(response.Payload);
            return new OnlineViewMessage(buffer);
        }
    }
}
