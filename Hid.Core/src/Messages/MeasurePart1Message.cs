using Hid.Core.Interfaces;

namespace Hid.Core.Messages
{
    /// <summary>
    /// The reply to GetMeasurePart1Command: the device has the measurement ready for
    /// GetMeasurePart2Command.
    /// </summary>
    public class MeasurePart1Message : IDeviceMessage
    {
    }
}
