namespace Hid.Core.Types
{
    /// <summary>
    /// The device parameters of an InfoMessage.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// The model number, a DeviceTypes value.
        /// </summary>
        public int UnitType { get; set; }
    }
}
