namespace Hid.Core.Interfaces
{
    /// <summary>
    /// A reply of the device, as IDeviceCommand.ProcessResponse builds it from a DeviceResponse.
    /// </summary>
    public interface IDeviceMessage
    {
    }
}
