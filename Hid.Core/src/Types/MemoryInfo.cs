using Hid.Core.Helpers;

namespace Hid.Core.Types
{
    /// <summary>
    /// The memory use of a MemoryInfoMessage.
    /// </summary>
    public class MemoryInfo
    {
        public DeviceTypes UnitType { get; set; }
        /// <summary>
        /// How many customers the device can hold.
        /// </summary>
        public int TotalCustomers { get; set; }
        public int Customers { get; set; }
        public int Measurements { get; set; }
    }
}
