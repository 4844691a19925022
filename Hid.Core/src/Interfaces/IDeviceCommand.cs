/*
 * The contract for chunked device commands: GetBytes builds one output report, Next moves to the
 * following chunk, and ProcessResponse turns a reply into a message.
 */
using Hid.Core.Messages;

namespace Hid.Core.Interfaces
{
    public interface IDeviceCommand
    {
        ushort CommandId { get; }
        int SendToDevice { get; }
        int ReceiveFromDevice { get; }
        byte LengthTotal { get; }
        byte Length { get; }
        int LeftLength { get; }

        byte[] GetBytes(int sequenceNumber, short outputBufferLength);

        IDeviceMessage ProcessResponse(DeviceResponse response);

        void Next();
    }
}
