/*
 * Requests memory and ring-buffer information with four zero payload bytes. It returns a
 * MemoryInfoMessage only when the reply's payload count equals LengthTotal, and null otherwise.
 */
using Hid.Core.Interfaces;
using Hid.Core.Messages;

namespace Hid.Core.Commands
{
    public class GetMemoryInfoCommand : BaseDeviceCommand
    {
        public GetMemoryInfoCommand()
            : base(CommandGetMemoryInfo) { }

        protected override byte[] GetPayloadBytes()
        {
            return new byte[] {0, 0, 0, 0};
        }

        public override IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            if (response.Payload.Count != response.LengthTotal)
                return null;

            return new MemoryInfoMessage(response.Payload);
        }
    }
}
