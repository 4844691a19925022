/*
 * Checks DataService from input to result. Memory info and MIN are fed in, parsed measurements are
 * added, and then CompleteData must give one instrument element plus the customer, fireplace and
 * measurement items in the ZIV XML types, with values scaled, programs mapped and invalid values
 * flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hid.Core.Helpers;
using Hid.Core.Messages;
using Hid.Core.Types;
using LorveLia.Core;
using LorveLia.Core.Service;
using Xunit;

namespace LorveLia.Tests
{
    public class DataServiceTests
    {
        /// <summary>
        /// The measure id is the position of the name in OnlineViewMessage.MeasureNames, so a wrong
        /// name gives −1.
        /// </summary>
        private static byte[] Value(string name, UnitType unit, byte decimals, int raw)
        {
            return MessageTests.Value((short)Array.IndexOf(OnlineViewMessage.MeasureNames, name), unit, decimals, raw);
        }

        /// <summary>
        /// The payload always carries the date and time fixed by MessageTests.Measurement:
        /// 2026-12-01 at 09:30:15.
        /// </summary>
        private static OnlineViewMessage Measurement(string id, Measurements program, Hid.Core.Types.FuelIdType fuel, params byte[][] values)
        {
            return new OnlineViewMessage(MessageTests.Measurement(id, program, fuel, values));
        }

        /// <summary>
        /// Items and ItemsElementName are parallel arrays. The index of the choice in the name
        /// array picks the matching item.
        /// </summary>
        private static object Item(OilGasMeasType measurement, ItemsChoiceType choice)
        {
            return measurement.Items[Array.IndexOf(measurement.ItemsElementName, choice)];
        }

        [Fact]
        public void CompleteData_MapsEachProgramMarksZeroBoilerTemperatureAndKeepsTheLastOfAName()
        {
            var data = new DataService();
            // Type and InstrumentId come from the unit type, the MIN and the serial number passed
            // here.
            data.GetMemoryInfo(new MemoryInfo { UnitType = DeviceTypes.DELTA65, TotalCustomers = 100, Customers = 1, Measurements = 3 }, "SN1");
            data.GetTestInfo(new MIN { TestCenter = 12, Number = 345, LastCheckDate = new DateTime(2026, 5, 4) });
            // All three measurements belong to fireplace 2 of customer K1, and two of them use the
            // Normal program.
            data.AddMeasurement(Measurement("K1@2", Measurements.Normal, Hid.Core.Types.FuelIdType.FUEL_OTHER,
                Value("O2", UnitType.UNIT_VOL_PERCENT, 1, 35)));
            data.AddMeasurement(Measurement("K1@2", Measurements.CO2_Tracer, Hid.Core.Types.FuelIdType.FUEL_OTHER,
                Value("O2", UnitType.UNIT_VOL_PERCENT, 1, 204), Value("Draft", UnitType.UNIT_HPA, 2, -12)));
            data.AddMeasurement(Measurement("K1@2", Measurements.Normal, Hid.Core.Types.FuelIdType.FUEL_OTHER,
                Value("O2", UnitType.UNIT_VOL_PERCENT, 1, 41), Value("O2 Ref", UnitType.UNIT_VOL_PERCENT, 0, 3),
                Value("T Boiler", UnitType.UNIT_DEG_C, 1, 0)));

            data.CompleteData();

            var instrument = data.InstrumentToPc.Instrument;
            Assert.Equal("DELTA65", instrument.Type);
            // TestCenter 12 and Number 345 are padded to four digits each, then joined with the
            // serial as 0012-0345-SN1.
            Assert.Equal("0012-0345-SN1", instrument.InstrumentId);
            var fireplace = data.InstrumentToPc.Customer.Single().Fireplace.Single();
            // The id "K1@2" splits into customer K1 and fireplace 2, which is why there is a
            // single customer and a single fireplace.
            Assert.Equal("2", fireplace.FireplaceNumber);
            Assert.Equal(FuelIdType.FUEL_OTHER, fireplace.Fuel.FuelId);

            var items = fireplace.Items.Cast<OilGasMeasType>().ToList();
            // Only one item per program name is kept. The second Normal measurement (O2 4.1)
            // replaces the first (3.5), and the list comes out as CO2_Tracer then Normal.
            Assert.Equal(new[] { "CO2_Tracer", "Normal" }, items.Select(m => m.MeasurementName));
            var tracer = items[0];
            // For CO2_Tracer, O2 is mapped to O2_Ring and Draft to P_Ring, and an O2_Diff_Ring
            // item is added. Date and Time come first.
            Assert.Equal(new[] { ItemsChoiceType.Date, ItemsChoiceType.Time, ItemsChoiceType.O2_Ring, ItemsChoiceType.O2_Diff_Ring, ItemsChoiceType.P_Ring },
                tracer.ItemsElementName);
            // Raw 204 with one decimal gives 20.4.
            Assert.Equal(20.4f, ((MeasValueType)Item(tracer, ItemsChoiceType.O2_Ring)).Value);
            // The value is compared to four decimal places because it is a computed float.
            Assert.Equal(0.6f, ((MeasValueType)Item(tracer, ItemsChoiceType.O2_Diff_Ring)).Value, 4);
            Assert.Equal(UnitType.UNIT_HPA, ((MeasValueType)Item(tracer, ItemsChoiceType.P_Ring)).Unit);
            // Time carries the measurement's time of day from the fixture, 09:30:15.
            Assert.Equal(new TimeSpan(9, 30, 15), tracer.Time.TimeOfDay);
            var normal = items[1];
            Assert.Equal(4.1f, ((MeasValueType)Item(normal, ItemsChoiceType.O2)).Value);
            Assert.False(((MeasValueType)Item(normal, ItemsChoiceType.O2)).ErrorSpecified);
            // A T Boiler raw value of 0 is written as ERR_NOT_VALID, with ErrorSpecified set so
            // that the attribute appears.
            Assert.Equal(ErrorType.ERR_NOT_VALID, ((MeasValueType)Item(normal, ItemsChoiceType.T_Boiler)).Error);
            Assert.True(((MeasValueType)Item(normal, ItemsChoiceType.T_Boiler)).ErrorSpecified);
            // O2Ref is stored as a plain float (raw 3, no decimals) rather than a MeasValueType.
            Assert.Equal(3f, Item(normal, ItemsChoiceType.O2Ref));
        }
    }
}
