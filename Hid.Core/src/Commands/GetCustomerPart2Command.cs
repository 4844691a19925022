/*
 * Requests customer data by index, sending the index big-endian followed by two zero bytes, and
 * builds a CustomerMessage from each complete reply.
 */
using Hid.Core.Interfaces;
using Hid.Core.Messages;

namespace Hid.Core.Commands
{
    public class GetCustomerPart2Command : BaseDeviceCommand
    {
        private ushort _index;
        public GetCustomerPart2Command(ushort index)
            : base(CommandGetCustomerPart2)
        {
            this._index = index;
            // Starting the receive counter at 0 puts a sequence number in header byte 4, and
            // Next() increments it for each report.
            ReceiveFromDevice = 0;
        }

        protected override byte[] GetPayloadBytes()
        {
            return new byte[] { (byte)((_index & 0xFF00) >> 8), (byte)(_index & 0xFF), 0, 0 };
        }
        public override IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            if (response.Payload.Count != response.LengthTotal)
                return null;
            return new CustomerMessage(response.Payload);
        }
    }
}
