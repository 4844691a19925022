/*
 * Sends command 0x99 with four zero payload bytes, so header bytes 3 and 4 stay 0 because neither
 * sequence counter is set.
 */
using Hid.Core.Interfaces;
using Hid.Core.Messages;

namespace Hid.Core.Commands
{
    public class GetMINCommand : BaseDeviceCommand
    {
        public GetMINCommand()
            : base(BaseDeviceCommand.CommandGetMIN) {}

        protected sealed override byte[] GetPayloadBytes()
        {
            return new byte[] { 0, 0, 0, 0 };
        }
        /// <summary>
        /// Returns null for a partial reply; otherwise MINMessage parses the payload.
        /// </summary>
        public override IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            if (response.Payload.Count != response.LengthTotal)
                return null;
            return new MINMessage(response.Payload);
        }
    }
}
