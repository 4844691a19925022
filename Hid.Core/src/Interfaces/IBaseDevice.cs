namespace Hid.Core.Interfaces
{
    /// <summary>
    /// Basic device information
    /// </summary>
    public interface IBaseDevice
    {
        /// <summary>
        /// Display name of the device.
        /// </summary>
        string Name { get; set; }
    }
}
