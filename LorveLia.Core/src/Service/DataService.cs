/*
 * Collects what an instrument reports and turns it into one export tree: InstrumentToPc holds the
 * instrument's details and, under them, customers, their fireplaces and one record per measurement
 * type. GetMemoryInfo creates that tree and must run first. GetTestInfo then adds the test data,
 * AddMeasurement buffers incoming messages, and CompleteData turns the buffer into the customer
 * list. While each measurement is converted, GetOilGasMeas, AddDate and NewItem share two
 * class-level lists that are filled in a fixed order and then copied into arrays. Some steps also
 * change the MeasureValue objects held in the messages themselves, so converting the same message
 * twice can give different output.
 */
using Hid.Core.Helpers.Extensions;
using Hid.Core.Messages;
using Hid.Core.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using LorveLia.Core.Interface;

namespace LorveLia.Core.Service
{
    public partial class DataService : IDataService
    {
        /// <summary>
        /// Lazily creates an empty list on first read, so setting this to null clears it and the
        /// next read starts a fresh list.
        /// </summary>
        public List<CustomerType> Customers { get => _customers ?? (_customers = new List<CustomerType>()); set => _customers = value; }

        /// <summary>
        /// Null until GetMemoryInfo runs; GetTestInfo and CompleteData both dereference it without
        /// a check, and only GetMemoryInfo replaces it.
        /// </summary>
        public InstrumentToPcType InstrumentToPc { get; private set; }

        /// <summary>
        /// These two lists run in parallel: index i of the element names names the choice that
        /// index i of the items fills, so they must always grow together through NewItem.
        /// </summary>
        List<ItemsChoiceType> _itemsElementName = new List<ItemsChoiceType>();
        /// <summary>
        /// Holds values of mixed kinds: the DateTime and time text from AddDate, the bool for
        /// OilDeriv, and whatever NewMeasValue returns for measured values.
        /// </summary>
        List<object> _items = new List<object>();
        /// <summary>
        /// Filled by AddMeasurement and drained by CompleteData, which walks it in insertion order;
        /// that order decides which of two same-named measurements survives for a fireplace,
        /// because the later one wins.
        /// </summary>
        List<OnlineViewMessage> measurements = new List<OnlineViewMessage>();

        /// <summary>
        /// Must run before GetTestInfo, which writes into the Instrument created here and reads its
        /// serial number; calling it again discards any customers already attached to the previous
        /// InstrumentToPc.
        /// </summary>
        public void GetMemoryInfo(MemoryInfo memoryInfo, string serialNumber)
        {
            // Counts are stored as strings because the export type holds them as text.
            InstrumentToPc = new InstrumentToPcType
            {
                Instrument = new InstrumentType()
            };
            // The manufacturer is fixed text; unlike the other fields it comes neither from
            // memoryInfo nor from serialNumber.
            InstrumentToPc.Instrument.Manufacturer = "SELROVIA GmbH";
            // MaxNumCustomers comes from TotalCustomers and NumCustomers from Customers, so a
            // device with room for 500 customers that holds 12 exports "500" and "12".
            InstrumentToPc.Instrument.MaxNumCustomers = $"{memoryInfo.TotalCustomers}";
            InstrumentToPc.Instrument.NumCustomers = $"{memoryInfo.Customers}";
            InstrumentToPc.Instrument.NumMeasurements = $"{memoryInfo.Measurements}";
            // The unit type is stored as whatever its string conversion yields, not as a typed
            // value.
            InstrumentToPc.Instrument.Type = $"{memoryInfo.UnitType}";
            // Kept here so that GetTestInfo can build the instrument id from it later.
            InstrumentToPc.Instrument.SerialNumber = serialNumber;
        }

        /// <summary>
        /// Requires GetMemoryInfo to have run first, otherwise InstrumentToPc is null and this
        /// throws.
        /// </summary>
        public void GetTestInfo(MIN min)
        {
            // The serial number set by GetMemoryInfo is passed in to build the instrument id.
            InstrumentToPc.Instrument.InstrumentId = min.ToString(InstrumentToPc.Instrument.SerialNumber);
            // The test center is copied as it stands.
            InstrumentToPc.Instrument.TestCenter = min.TestCenter0;
            // The Specified flag must be set alongside the date, otherwise the date is treated as
            // absent on export.
            InstrumentToPc.Instrument.LastCheckDateSpecified = true;
            InstrumentToPc.Instrument.LastCheckDate = min.LastCheckDate;
        }

        /// <summary>
        /// Measurements are only buffered here; nothing is grouped until CompleteData runs.
        /// </summary>
        public void AddMeasurement(OnlineViewMessage measurement)
        {
            // Nothing is checked or de-duplicated here: a message added twice is converted twice
            // by CompleteData, and the second conversion sees any values the first one changed.
            measurements.Add(measurement);
        }

        /// <summary>
        /// Builds the fuel record for a measurement; CO2 Max and O2 Ref are optional and their
        /// Specified flags stay false when the device did not send them.
        /// </summary>
        private FuelType GetFuel(OnlineViewMessage measurement)
        {
            // Enum.Parse works on the text form of the device's fuel id. The text must match a
            // FuelIdType member name exactly, or be a number, which is taken as the underlying
            // value; any other text throws, and the exception propagates out of CompleteData.
            FuelType fuel = new FuelType
            {
                FuelId = (FuelIdType)Enum.Parse(typeof(FuelIdType), $"{measurement.Fuel.FuelId}"),
                Name = measurement.Fuel.Name
            };
            // TryGetValue leaves measurePoint null when the key is absent, so the null check below
            // covers a missing key.
            measurement.MeasureValues.TryGetValue("CO2 Max", out MeasureValue measurePoint);
            if (measurePoint != null)
            {
                fuel.CO2MaxSpecified = true;
                // Only the number is taken; an IsInvalid flag on the value is not carried into the
                // fuel record.
                fuel.CO2Max = measurePoint.Value;
            }
            // The same variable is reused, and TryGetValue resets it, so a CO2 Max value can never
            // be mistaken for O2 Ref.
            measurement.MeasureValues.TryGetValue("O2 Ref", out measurePoint);
            if (measurePoint != null)
            {
                fuel.O2RefSpecified = true;
                fuel.O2Ref = measurePoint.Value;
            }
            return fuel;
        }

        /// <summary>
        /// Maps each named device value to an export element, choosing the element by the
        /// measurement program; test-gas programs export nothing but date and time, and unknown
        /// programs fall through to the Normal mapping.
        /// </summary>
        private OilGasMeasType GetOilGasMeas(OnlineViewMessage measurement)
        {
            // Both parallel lists are replaced per measurement so items from a previous call never
            // leak into this one.
            _itemsElementName = new List<ItemsChoiceType>();
            // Only one set of lists exists per DataService, so conversions must not overlap;
            // CompleteData calls this once per message, one after another.
            _items = new List<object>();
            // Date and time always come first in the item order.
            AddDate(measurement);
            // The order of these lookups, not the dictionary's order, fixes the order of items in
            // the export: Date, Time, O2 Ref, O2, CO2, Draft, temperatures, Lambda, Eta, Losses,
            // OilDeriv, soot, then the gases. O2 Ref is also read separately by GetFuel for the
            // fuel record.
            measurement.MeasureValues.TryGetValue("O2 Ref", out MeasureValue measurePoint);
            if (measurePoint != null)
            {
                // Each block below follows the same pattern: the programs listed first emit
                // nothing for this value, Scanning and Normal share one element, and the default
                // branch catches any program value not named.
                switch (measurement.Status.Program)
                {
                    // Both test-gas programs skip every value in this method, so their records
                    // carry only Date and Time.
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.O2Ref, measurePoint.Value);
                        break;
                }
            }

            // O2 is the one value with a separate element for each of three programs: O2 for
            // Scanning and Normal, O2_Exh for the ambient CO program, and O2_Ring plus
            // O2_Diff_Ring for the CO2 tracer.
            measurement.MeasureValues.TryGetValue("O2", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                        break;

                    case Measurements.Scanning:
                        NewItem(ItemsChoiceType.O2, NewMeasValue(measurePoint));
                        break;

                    // In the ambient CO program only O2, CO and CO_NORM produce items, each under
                    // its exhaust-specific element, so such a record holds at most Date, Time,
                    // O2_Exh, CO_Dil_Exh and CO_Norm_Exh.
                    case Measurements.CO_Ambient:
                        NewItem(ItemsChoiceType.O2_Exh, NewMeasValue(measurePoint));
                        break;

                    // In the CO2 tracer program the ring O2 is written first, then the same value
                    // object is overwritten with 21 minus itself and written again as the
                    // difference; for a reading of 20.4 the difference is 0.6.
                    case Measurements.CO2_Tracer:
                        // In the CO2 tracer program the values that produce items are O2, Draft, T
                        // Gas and CO, mapped to O2_Ring, O2_Diff_Ring, P_Ring, T_Ring and
                        // CO_Dil_Ring.
                        NewItem(ItemsChoiceType.O2_Ring, NewMeasValue(measurePoint));
                        // This changes the stored value in the measurement's dictionary, so a
                        // second export of the same measurement would start from the difference,
                        // not the reading.
                        measurePoint.UpdateValue(21 - measurePoint.Value);
                        // NewMeasValue is called again after UpdateValue, so this item is built
                        // from the difference and not from the reading.
                        NewItem(ItemsChoiceType.O2_Diff_Ring, NewMeasValue(measurePoint));
                        break;

                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.O2, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("CO2", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.CO2, NewMeasValue(measurePoint));
                        break;
                }
            }

            // Draft becomes P_Draft in Scanning and Normal but P_Ring in the tracer program, where
            // it is one of the few values exported.
            measurement.MeasureValues.TryGetValue("Draft", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                        break;

                    case Measurements.Scanning:
                        NewItem(ItemsChoiceType.P_Draft, NewMeasValue(measurePoint));
                        break;

                    case Measurements.CO2_Tracer:
                        NewItem(ItemsChoiceType.P_Ring, NewMeasValue(measurePoint));
                        break;

                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.P_Draft, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("T Dew", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.T_Dew, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("T Air", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.T_Air, NewMeasValue(measurePoint));
                        break;
                }
            }

            // The device's gas temperature is exported as the flue temperature, or as the ring
            // temperature in the tracer program.
            measurement.MeasureValues.TryGetValue("T Gas", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                        break;

                    case Measurements.Scanning:
                        NewItem(ItemsChoiceType.T_Flue, NewMeasValue(measurePoint));
                        break;

                    case Measurements.CO2_Tracer:
                        NewItem(ItemsChoiceType.T_Ring, NewMeasValue(measurePoint));
                        break;

                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.T_Flue, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("T Boiler", out measurePoint);
            if (measurePoint != null)
            {
                // A boiler temperature of exactly zero is flagged invalid before export rather
                // than dropped; the same rule applies to Lambda, Eta and Losses below.
                if (measurePoint.Value == 0)
                    measurePoint.IsInvalid = true;
                // The flag is set before the program is checked, so it marks the MeasureValue in
                // the message even when this program exports nothing for it.
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.T_Boiler, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("Lambda", out measurePoint);
            if (measurePoint != null)
            {
                if (measurePoint.Value == 0)
                    measurePoint.IsInvalid = true;
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.Lambda, NewMeasValue(measurePoint));
                        break;
                }
            }

            // Eta is exported under the Efficiency element and Losses under Q_Flue; only the
            // device-side names differ.
            measurement.MeasureValues.TryGetValue("Eta", out measurePoint);
            if (measurePoint != null)
            {
                if (measurePoint.Value == 0)
                    measurePoint.IsInvalid = true;
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.Efficiency, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("Losses", out measurePoint);
            if (measurePoint != null)
            {
                if (measurePoint.Value == 0)
                    measurePoint.IsInvalid = true;
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.Q_Flue, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("OilDeriv", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        // Oil derivative is exported as a boolean, not as a measured value.
                        NewItem(ItemsChoiceType.OilDeriv, measurePoint.ValueAsBool);
                        break;
                }
            }

            // The three soot readings each map to their own element and are exported only for
            // Scanning, Normal and unknown programs.
            measurement.MeasureValues.TryGetValue("Soot1", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.Soot_1, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("Soot2", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.Soot_2, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("Soot3", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.Soot_3, NewMeasValue(measurePoint));
                        break;
                }
            }

            // CO is the only gas exported by every program except the two test-gas ones, with a
            // separate diluted element for the ambient and tracer programs.
            measurement.MeasureValues.TryGetValue("CO", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                        break;

                    case Measurements.Scanning:
                        NewItem(ItemsChoiceType.CO_Dil, NewMeasValue(measurePoint));
                        break;

                    case Measurements.CO_Ambient:
                        NewItem(ItemsChoiceType.CO_Dil_Exh, NewMeasValue(measurePoint));
                        break;

                    case Measurements.CO2_Tracer:
                        NewItem(ItemsChoiceType.CO_Dil_Ring, NewMeasValue(measurePoint));
                        break;

                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.CO_Dil, NewMeasValue(measurePoint));
                        break;
                }
            }

            // Unlike CO, the normalised CO value is not exported in the tracer program, so a
            // tracer record carries diluted CO only.
            measurement.MeasureValues.TryGetValue("CO_NORM", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.CO2_Tracer:
                    case Measurements.O2_TestGas:
                        break;

                    case Measurements.CO_Ambient:
                        NewItem(ItemsChoiceType.CO_Norm_Exh, NewMeasValue(measurePoint));
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.CO_Norm, NewMeasValue(measurePoint));
                        break;
                }
            }

            // NO, NO2 and SO2, diluted and normalised, all follow one rule: exported only for
            // Scanning, Normal and unknown programs, each under its own element.
            measurement.MeasureValues.TryGetValue("NO", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.NO_Dil, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("NO_NORM", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;

                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.NO_Norm, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("NO2", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;
                        
                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.NO2_Dil, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("NO2_NORM", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;
                        
                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.NO2_Norm, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("SO2", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;
                        
                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.SO2_Dil, NewMeasValue(measurePoint));
                        break;
                }
            }

            measurement.MeasureValues.TryGetValue("SO2_NORM", out measurePoint);
            if (measurePoint != null)
            {
                switch (measurement.Status.Program)
                {
                    case Measurements.CO_TestGas:
                    case Measurements.O2_TestGas:
                    case Measurements.CO_Ambient:
                    case Measurements.CO2_Tracer:
                        break;
                        
                    case Measurements.Scanning:
                    case Measurements.Normal:
                    default:
                        NewItem(ItemsChoiceType.SO2_Norm, NewMeasValue(measurePoint));
                        break;
                }
            }

            // The measurement name is the status text, and CompleteData uses this name to keep
            // only one measurement per type per fireplace.
            return new OilGasMeasType
            {
                IsSelected = true,
                MeasurementName = $"{measurement.Status}",
                ItemsElementName = _itemsElementName.ToArray(),
                Items = _items.ToArray()
            };
        }

        /// <summary>
        /// Both items go through NewItem, so they occupy indices 0 and 1 of the parallel lists in
        /// every record.
        /// </summary>
        private void AddDate(OnlineViewMessage measurement)
        {
            // The Date item holds the DateTime value itself, not text, while Time is text.
            NewItem(ItemsChoiceType.Date, measurement.DateTime);
            // Time is written as 24-hour text separately from the date.
            NewItem(ItemsChoiceType.Time, measurement.DateTime.ToString("HH:mm:ss"));
        }

        /// <summary>
        /// For a Normal measurement that has only O2 and CO2, the calls build the names [Date,
        /// Time, O2, CO2] and the items [DateTime, time text, value, value], matching index by
        /// index.
        /// </summary>
        private void NewItem(ItemsChoiceType choice, object value)
        {
            _itemsElementName.Add(choice);
            _items.Add(value);
        }

        /// <summary>
        /// Rebuilds the customer tree from all buffered measurements and attaches it to
        /// InstrumentToPc, then empties the buffer; requires GetMemoryInfo to have run first.
        /// </summary>
        public void CompleteData()
        {
            // Setting null makes the getter start an empty list, so each run rebuilds customers
            // from scratch.
            Customers = null;
            // Each buffered message is converted here, so the changes made during conversion (the
            // tracer O2 difference, the invalid flags for zero values) happen during this loop.
            foreach (var measurement in measurements)
            {
                OilGasMeasType oil = GetOilGasMeas(measurement);
                FuelType fuel = GetFuel(measurement);

                // A new FireplaceType is built for every message, but it is attached only when the
                // fireplace number is new for that customer. When the fireplace already exists,
                // this object and its fuel are discarded, so the fireplace keeps the fuel of the
                // first message seen for it in this run.
                FireplaceType fp = new FireplaceType
                {
                    FireplaceNumber = measurement.FireplaceNumber,
                    Fuel = fuel
                };

                // Customers are matched by id and fireplaces within a customer by number; a new
                // pair creates a new entry holding only this measurement.
                var existingCustomer = Customers.Find(customer => customer.CustomerId.Equals(measurement.CustomerId));
                // Customers are matched with Equals on CustomerId, so ids must compare equal by
                // value for two messages to land under the same customer.
                if (existingCustomer != null)
                {
                    var existingFireplace = existingCustomer.Fireplace?.Find(fireplace => fireplace.FireplaceNumber.Equals(fp.FireplaceNumber));
                    // Fireplaces are matched with Equals on FireplaceNumber within one customer
                    // only; the same number under two customers stays as two fireplaces.
                    if (existingFireplace != null)
                    {
                        List<OilGasMeasType> items = new List<OilGasMeasType>();
                        // Items is always set when this method creates a fireplace, and Customers
                        // is rebuilt on each run, so any fireplace found here already has an array
                        // to copy.
                        foreach (OilGasMeasType item in existingFireplace.Items)
                        {
                            items.Add(item);
                        }
                        items.Add(oil);
                        // When the same measurement name occurs more than once, all but the last
                        // occurrence are removed, so the newly added one replaces an older one of
                        // the same type; with three entries named alike, the first two are
                        // removed.
                        foreach (var duplicate in items.GroupBy(m => m.MeasurementName).Where(g => g.Count() > 1).Select(y => new { Element = y.Key, Counter = y.Count() }).ToList())
                        {
                            var duplicates = items.FindAll(m => m.MeasurementName.Equals(duplicate.Element));
                            // Every earlier pass already removed its duplicates, so within one run
                            // only the name just added can repeat, and in practice a single older
                            // entry is dropped.
                            for (int i = 0; i < duplicate.Counter-1; i++)
                            {
                                items.Remove(duplicates[i]);
                            }
                        }
                        // Surviving entries keep their relative order and the newest comes last: a
                        // fireplace holding records named A and B that receives a new A ends up as
                        // [B, A].
                        existingFireplace.Items = items.ToArray();
                    }
                    else
                    {
                        List<OilGasMeasType> items = new List<OilGasMeasType>();
                        items.Add(oil);
                        fp.Items = items.ToArray();
                        existingCustomer.Fireplace.Add(fp);
                    }
                }
                else
                {
                    // A message whose customer id has not been seen in this run starts a new
                    // customer with a single fireplace holding its single record.
                    List<OilGasMeasType> items = new List<OilGasMeasType>();
                    items.Add(oil);
                    fp.Items = items.ToArray();
                    var newCustomer = new CustomerType
                    {
                        CustomerId = measurement.CustomerId
                    };
                    // This relies on a new CustomerType already holding a Fireplace list.
                    newCustomer.Fireplace.Add(fp);

                    // Customers appear in the order their first message was buffered.
                    Customers.Add(newCustomer);
                }
            }
            // Because the buffer is emptied next, calling CompleteData again without new
            // measurements rebuilds an empty customer list and attaches that, leaving
            // InstrumentToPc with no customers.
            InstrumentToPc.Customer = Customers;
            // The buffer is cleared so the next export does not repeat these measurements.
            measurements = new List<OnlineViewMessage>();
        }

        /// <summary>
        /// Backing field for Customers; it is null until the first read and again after
        /// CompleteData resets it, and the getter fills it in.
        /// </summary>
        private List<CustomerType> _customers;
    }
}
