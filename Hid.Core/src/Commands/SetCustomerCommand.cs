/*
 * Sends one customer record, which may span several output reports; ProcessResponse never yields a
 * message.
 */
using Hid.Core.Interfaces;
using Hid.Core.Messages;
using System;
using Hid.Core.Types;

namespace Hid.Core.Commands
{
    public class SetCustomerCommand : BaseDeviceCommand
    {
        public WriteCustomer Customer {get; set;}

        public SetCustomerCommand(WriteCustomer customer)
            : base(CommandSetCostumers)
        {
            Customer = customer;
        }

        protected sealed override byte[] GetPayloadBytes()
        {
            if (Customer.AnlagenNr == "") { throw new ArgumentOutOfRangeException("Anlagennummer", "Anlagennummer muss definiert sein!"); }

            // The record is turned into bytes by its explicit cast to byte[].
            var result = (byte[])Customer;

            // The first call stores the record length and starts SendToDevice at 0. For example, a
            // 100-byte record with a 64-byte buffer sends bytes 0-56; Next() then makes
            // SendToDevice 1, and the second report carries bytes 57-99.
            if (this.LeftLength == -1)
            {
                this.LeftLength = result.Length;
                this.SendToDevice = 0;
            }
            return result;
        }

        public override IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            return null;
        }
    }
}
