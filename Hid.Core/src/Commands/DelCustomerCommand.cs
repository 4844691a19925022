/*
 * Asks the device to delete its customers by sending four zero payload bytes; the base
 * ProcessResponse returns null.
 */
using Hid.Core.Interfaces;

namespace Hid.Core.Commands
{
    public class DelCustomerCommand : BaseDeviceCommand
    {
        public DelCustomerCommand()
            : base(CommandDeleteCustomer) { }

        protected override byte[] GetPayloadBytes()
        {
            return new byte[] { 0, 0, 0, 0 };
        }
    }
}
