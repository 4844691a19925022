using System;
using System.Collections.Generic;
using Hid.Core.Helpers;
using Hid.Core.Helpers.Extensions;
using Hid.Core.Interfaces;
using Hid.Core.Types;
using Hid.Core.XmlResources;

namespace Hid.Core.Messages
{
    /// <summary>
    /// One stored measurement, the reply to GetMeasurePart2Command. Payload:
    /// bytes 0-31 the id the customer was written with ("customer@fireplace", Latin-1, zero
    /// padded); 32-33 the year, 34 month, 35 day, 36 hour, 37 minute, 38 second; 39 the program (a
    /// Measurements value); 40 the fuel (a FuelIdType value); 41 the number of values that follow,
    /// 8 bytes each: 0-1 the measure id (an index of MeasureNames), 2 the unit (a UnitType value),
    /// 3 the decimals, 4-7 the value as a signed whole number in units of the last decimal.
    /// Values of an id that MeasureNames does not hold are left out.
    /// </summary>
    public class OnlineViewMessage : IDeviceMessage
    {
        public const int IdLength = 32;
        public const int HeaderLength = 42;
        public const int ValueLength = 8;

        public static readonly string[] MeasureNames =
        {
            "O2", "CO2", "CO2 Max", "O2 Ref", "Draft", "T Dew", "T Air", "T Gas", "T Boiler", "Lambda", "Eta",
            "Losses", "OilDeriv", "Soot1", "Soot2", "Soot3", "CO", "CO_NORM", "NO", "NO_NORM", "NO2", "NO2_NORM",
            "SO2", "SO2_NORM"
        };

        public OnlineViewMessage(List<byte> payload)
        {
            // Without '@' the measurement belongs to fireplace "1".
            var id = payload.ReadText(0, IdLength).Split('@');
            CustomerId = id[0];
            FireplaceNumber = id.Length > 1 ? id[1] : "1";
            DateTime = new DateTime(payload.ReadUInt16(IdLength), payload[34], payload[35], payload[36], payload[37], payload[38]);
            Status = new MeasureStatus { Program = (Measurements)payload[39] };
            var fuel = new XMLResourceModel(CountryCodeType.de_DE).GetFuel((FuelIdType)payload[40]);
            Fuel = fuel == null ? null : new Fuel(fuel, CountryCodeType.de_DE);

            MeasureValues = new Dictionary<string, MeasureValue>();
            for (var i = 0; i < payload[41]; i++)
            {
                var offset = HeaderLength + i * ValueLength;
                var measureId = (short)payload.ReadUInt16(offset);
                if (measureId < 0 || measureId >= MeasureNames.Length)
                    continue;
                var decimals = payload[offset + 3];
                var value = (float)(payload.ReadInt32(offset + 4) / Math.Pow(10, decimals));
                MeasureValues[MeasureNames[measureId]] = new MeasureValue(measureId, payload[offset + 2], decimals, value);
            }
        }

        public string CustomerId { get; }
        public string FireplaceNumber { get; }
        public DateTime DateTime { get; }
        public MeasureStatus Status { get; }
        public Fuel Fuel { get; }
        public Dictionary<string, MeasureValue> MeasureValues { get; }
    }
}
