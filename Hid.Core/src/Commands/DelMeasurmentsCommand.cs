namespace Hid.Core.Commands
{
    /// <summary>
    /// Deletes all measurements. No response message is produced, since ProcessResponse is
    /// inherited.
    /// </summary>
    public class DelMeasurmentsCommand : BaseDeviceCommand
    {
        public DelMeasurmentsCommand()
            : base(CommandDeleteMeasurement) { }

        protected override byte[] GetPayloadBytes()
        {
            return new byte[] { 0, 0, 0, 0 };
        }
    }
}
