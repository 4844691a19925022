/*
 * Sends the status as two big-endian bytes to request the first part of measurement data. The
 * reply's content is never read.
 */
using Hid.Core.Interfaces;
using Hid.Core.Messages;

namespace Hid.Core.Commands
{
    public class GetMeasurePart1Command : BaseDeviceCommand
    {
        private short _status;
        public GetMeasurePart1Command(short status)
            : base(CommandGetMeasurePart1)
        {
            this._status = status;
        }

        protected override byte[] GetPayloadBytes()
        {
            var buffer = new byte[] { (byte)((this._status & 0xFF00) >> 8), (byte)(this._status & 0xFF) };
            // As in the customer request, the first call alone sets LeftLength to 2 and
            // SendToDevice to 0, and Next() advances them.
            if (this.LeftLength == -1)
            {
                this.LeftLength = buffer.Length;
                this.SendToDevice = 0;
            }
            return buffer;
        }

        /// <summary>
        /// Returns a new MeasurePart1Message for every response, even an incomplete one.
        /// </summary>
        public override IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            return new MeasurePart1Message();
        }
    }
}
