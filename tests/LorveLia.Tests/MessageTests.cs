/*
 * Checks that the reply messages parse their payloads. Numbers are read high byte first, a MIN is
 * valid only with a test center and a real date, and OnlineViewMessage gives id, fireplace, date,
 * program, fuel and scaled values. It also provides the Value and Measurement payload builders
 * that DataServiceTests reuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hid.Core.Helpers;
using Hid.Core.Messages;
using Hid.Core.Types;
using Xunit;

namespace LorveLia.Tests
{
    public class MessageTests
    {
        [Fact]
        public void InfoMemoryAndCustomerReplies_ReadTheirNumbersHighByteFirst()
        {
            // 0x2B × 256 + 0x52 = 11090.
            Assert.Equal(11090, new InfoMessage(new List<byte> { 0x2B, 0x52, 0, 0 }).DeviceInfo.UnitType);
            Assert.Equal(0x0102, new CustomerPart1Message(new List<byte> { 1, 2 }).Index);

            // The unit type is 0x2B48, followed by 200 total customers, 3 customers and 0x0100 =
            // 256 measurements.
            var memory = new MemoryInfoMessage(new List<byte> { 0x2B, 0x48, 0, 200, 0, 3, 1, 0 }).MemoryInfo;
            Assert.Equal(DeviceTypes.ZRF31, memory.UnitType);
            Assert.Equal(200, memory.TotalCustomers);
            Assert.Equal(3, memory.Customers);
            Assert.Equal(256, memory.Measurements);
        }

        [Fact]
        public void MINMessage_IsValidOnlyWithTestCenterAndRealDate()
        {
            // The layout is test center (0, 12), number (0x0159 = 345), year (0x07E9 = 2025), then
            // month and day.
            var message = new MINMessage(new List<byte> { 0, 12, 1, 89, 0x07, 0xE9, 3, 31 });
            Assert.True(message.IsValid);
            Assert.Equal(new DateTime(2025, 3, 31), message.MIN.LastCheckDate);
            // The test center is zero-padded to four digits.
            Assert.Equal("0012", message.MIN.TestCenter0);
            Assert.Equal("0012-0345-SN1", message.MIN.ToString("SN1"));

            // A test center of 0 makes the MIN invalid.
            Assert.False(new MINMessage(new List<byte> { 0, 0, 1, 89, 0x07, 0xE9, 3, 31 }).IsValid);
            // 30 February is not a real date, so the MIN is invalid.
            Assert.False(new MINMessage(new List<byte> { 0, 12, 1, 89, 0x07, 0xE9, 2, 30 }).IsValid);
        }

        [Fact]
        public void OnlineViewMessage_ParsesIdDateProgramFuelAndScaledValues()
        {
            // Ids 0 and 4 are O2 and Draft, while id 99 has no name and is dropped. The raw values
            // scale as 204 → 20.4 and −5 → −0.05.
            var payload = Measurement("K7@3", Measurements.CO2_Tracer, Hid.Core.Types.FuelIdType.FUEL_NAT_GAS,
                Value(0, UnitType.UNIT_VOL_PERCENT, 1, 204), Value(4, UnitType.UNIT_HPA, 2, -5), Value(99, UnitType.UNIT_PPM, 0, 7));

            var message = new OnlineViewMessage(payload);

            Assert.Equal("K7", message.CustomerId);
            Assert.Equal("3", message.FireplaceNumber);
            Assert.Equal(new DateTime(2026, 12, 1, 9, 30, 15), message.DateTime);
            Assert.Equal(Measurements.CO2_Tracer, message.Status.Program);
            Assert.Equal("CO2_Tracer", message.Status.ToString());
            Assert.Equal(Hid.Core.Types.FuelIdType.FUEL_NAT_GAS, message.Fuel.FuelId);
            Assert.Equal("Erdgas", message.Fuel.Name);
            Assert.Equal(new[] { "O2", "Draft" }, message.MeasureValues.Keys.ToArray());
            Assert.Equal(20.4f, message.MeasureValues["O2"].Value);
            Assert.Equal((byte)UnitType.UNIT_VOL_PERCENT, message.MeasureValues["O2"].UnitId);
            Assert.Equal(-0.05f, message.MeasureValues["Draft"].Value);

            // With no '@' in the id, the fireplace defaults to "1".
            Assert.Equal("1", new OnlineViewMessage(Measurement("K8", Measurements.Normal, Hid.Core.Types.FuelIdType.FUEL_WOOD)).FireplaceNumber);
        }

        internal static byte[] Value(short id, UnitType unit, byte decimals, int raw)
        {
            // Each value is 8 bytes: a 16-bit id high byte first, the unit, the decimals, and a
            // signed 32-bit raw value high byte first.
            return new[] { (byte)(id >> 8), (byte)id, (byte)unit, decimals, (byte)(raw >> 24), (byte)(raw >> 16), (byte)(raw >> 8), (byte)raw };
        }

        internal static List<byte> Measurement(string id, Measurements program, Hid.Core.Types.FuelIdType fuel, params byte[][] values)
        {
            var payload = new byte[OnlineViewMessage.HeaderLength];
            // Each char is cut to its low byte, and the id field starts at offset 0.
            Array.Copy(id.Select(c => (byte)c).ToArray(), payload, id.Length);
            // From offset 32 come the year 0x07EA (2026), month, day, hour, minute, second,
            // program, fuel and the value count. The values follow the header.
            new byte[] { 0x07, 0xEA, 12, 1, 9, 30, 15, (byte)program, (byte)fuel, (byte)values.Length }.CopyTo(payload, 32);
            return payload.Concat(values.SelectMany(v => v)).ToList();
        }
    }
}
