using System;

namespace Hid.Core.Types
{
    /// <summary>
    /// The instrument's registration at its test centre and the date of its last check.
    /// </summary>
    public class MIN
    {
        public int TestCenter { get; set; }
        public int Number { get; set; }
        public DateTime LastCheckDate { get; set; }

        /// <summary>
        /// The test centre's number, four digits with leading zeros.
        /// </summary>
        public string TestCenter0 => TestCenter.ToString("D4");

        /// <summary>
        /// The instrument id: test centre, registration number and serial number. Example:
        /// "0012-0345-SN123".
        /// </summary>
        public string ToString(string serialNumber)
        {
            return $"{TestCenter0}-{Number:D4}-{serialNumber}";
        }
    }
}
