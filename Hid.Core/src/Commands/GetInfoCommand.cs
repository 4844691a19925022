/*
 * Requests device information with four zero payload bytes, so the header's total-length byte is
 * 2. The sequence bytes stay 0 because neither counter is set.
 */
using Hid.Core.Interfaces;
using Hid.Core.Messages;

namespace Hid.Core.Commands
{
    public class GetInfoCommand : BaseDeviceCommand
    {
        public GetInfoCommand() 
            : base(CommandGetDeviceInfo){}

        protected sealed override byte[] GetPayloadBytes()
        {
            return new byte[] { 0, 0, 0, 0 };
        }

        /// <summary>
        /// A partial reply, whose payload count differs from LengthTotal, gives null instead of an
        /// InfoMessage.
        /// </summary>
        public override IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            if (response.Payload.Count != response.LengthTotal)
                return null;
            return new InfoMessage(response.Payload);
        }
    }
}
