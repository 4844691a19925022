/*
 * Tests that WriteToDiskService turns an InstrumentToPc export into its output form. CreateOutput
 * keeps only selected measurements, merges them into one per fireplace, and sets the transmission
 * state, version and id. CreateErrorOutput clears the customers and marks an error. Both tests
 * start from the same two-customer export built by Export, which uses Measurement for each entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveLia.Core;
using LorveLia.Core.Service;
using Xunit;

namespace LorveLia.Tests
{
    public class WriteToDiskServiceTests
    {
        /// <summary>
        /// Builds a measurement with Date and Time entries followed by one value kind; the three
        /// element names line up by index with the three Items.
        /// </summary>
        private static OilGasMeasType Measurement(bool selected, ItemsChoiceType value)
        {
            return new OilGasMeasType
            {
                IsSelected = selected,
                ItemsElementName = new[] { ItemsChoiceType.Date, ItemsChoiceType.Time, value },
                Items = new object[] { new DateTime(2026, 12, 1), "10:00:00", new MeasValueType() }
            };
        }

        /// <summary>
        /// K1 has two selected measurements and one unselected one; K2 has only an unselected one,
        /// so it has nothing to keep.
        /// </summary>
        private static InstrumentToPcType Export()
        {
            return new InstrumentToPcType
            {
                Customer = new List<CustomerType>
                {
                    new CustomerType { CustomerId = "K1", Fireplace = { new FireplaceType { Items = new object[]
                    {
                        Measurement(true, ItemsChoiceType.CO2), Measurement(false, ItemsChoiceType.NO_Dil), Measurement(true, ItemsChoiceType.O2)
                    } } } },
                    new CustomerType { CustomerId = "K2", Fireplace = { new FireplaceType { Items = new object[] { Measurement(false, ItemsChoiceType.O2) } } } }
                }
            };
        }

        [Fact]
        public void CreateOutput_FoldsTheSelectedMeasurementsAndDropsCustomersWithoutSelection()
        {
            var service = new WriteToDiskService { InstrumentToPc = Export() };

            service.CreateOutput();

            var output = service.InstrumentToPc;
            Assert.Equal(TransmissionStateType.STATE_OK, output.TransmissionState);
            Assert.Equal(VersionType.Item200, output.Version);
            Assert.NotNull(output.TransmissionId);
            // A customer with no selected measurement is left as a null slot rather than removed,
            // so the list still has two entries.
            Assert.Null(output.Customer[1]);
            var measurement = (OilGasMeasType)output.Customer[0].Fireplace[0].Items.Single();
            // K1's two selected measurements fold into a single one that holds Date and Time once,
            // then O2 before CO2, although CO2 came first in the input; the unselected NO_Dil is
            // gone.
            Assert.Equal(new[] { ItemsChoiceType.Date, ItemsChoiceType.Time, ItemsChoiceType.O2, ItemsChoiceType.CO2 }, measurement.ItemsElementName);
        }

        [Fact]
        public void CreateErrorOutput_SendsNoCustomers()
        {
            var service = new WriteToDiskService { InstrumentToPc = Export() };

            service.CreateErrorOutput();

            Assert.Null(service.InstrumentToPc.Customer);
            Assert.Equal(TransmissionStateType.STATE_ERROR, service.InstrumentToPc.TransmissionState);
        }
    }
}
