/*
 * Requests the first part of customer data by sending the status as a two-byte big-endian payload.
 * A reply becomes a CustomerPart1Message only when its payload count matches LengthTotal.
 */
using Hid.Core.Interfaces;
using Hid.Core.Messages;

namespace Hid.Core.Commands
{
    public class GetCustomerPart1Command : BaseDeviceCommand
    {
        private short _status;
        public GetCustomerPart1Command(short status)
            : base(CommandGetCustomerPart1)
        {
            this._status = status;
        }

        protected override byte[] GetPayloadBytes()
        {
            var buffer = new byte[] { (byte)((this._status & 0xFF00) >> 8), (byte)(this._status & 0xFF) };
            // Only the first call gets here: setting LeftLength to 2 and SendToDevice to 0 starts
            // a send sequence that Next() then advances.
            if (this.LeftLength == -1)
            {
                this.LeftLength = buffer.Length;
                this.SendToDevice = 0;
            }
            return buffer;
        }

        public override IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            if (response.Payload.Count != response.LengthTotal)
                return null;
            return new CustomerPart1Message(response.Payload);
        }
    }
}
