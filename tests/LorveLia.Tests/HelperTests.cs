/*
 * Checks three helpers: the ZIV2000 text converter's split into header and systems, fuel lookup by
 * ZIV text with localized names, and which device types lack a MIN command.
 */
using Hid.Core.Helpers;
using Hid.Core.Types;
using Hid.Core.XmlResources;
using Xunit;

namespace LorveLia.Tests
{
    public class HelperTests
    {
        [Fact]
        public void ZIV2000Converter_SplitsHeaderAndSystems()
        {
            // Lines before the first First_Start form the header. Each First_Start opens a new
            // system. Unknown keys, blank lines and lines without "=" are dropped.
            var converter = new ZIV2000Converter(new[]
            {
                "DIZIVVersion=2.19", "Decimal=,", "Unknown=1", "",
                "First_Start=Meier@2", "CO2=9,5", "Tg=120", "no key here",
                "First_Start=Schulz", "O2=3,1", "O2=3,2",
            });

            Assert.Equal("2.19", converter.Info[ZIV2000Converter.ZivId.DIZIVVersion]);
            Assert.Equal(",", converter.Info[ZIV2000Converter.ZivId.Decimal]);
            // Unknown=1 is dropped, so only the version and decimal entries remain.
            Assert.Equal(2, converter.Info.Count);
            Assert.Equal(2, converter.Anlagen.Count);
            Assert.Equal("Meier@2", converter.Anlagen[0][ZIV2000Converter.ZivId.First_Start]);
            Assert.Equal("9,5", converter.Anlagen[0][ZIV2000Converter.ZivId.CO2]);
            // "no key here" is dropped, leaving First_Start, CO2 and Tg.
            Assert.Equal(3, converter.Anlagen[0].Count);
            // When a key repeats within a system, the later value wins.
            Assert.Equal("3,2", converter.Anlagen[1][ZIV2000Converter.ZivId.O2]);
        }

        [Fact]
        public void GetFuelFor_FindsAKnownZivTextOnly()
        {
            var model = new XMLResourceModel(CountryCodeType.de_DE);
            // The lookup matches despite the different case and the trailing space.
            var fuel = model.GetFuelFor("heizoel el ");

            Assert.Equal(Hid.Core.Types.FuelIdType.FUEL_LIGHT_OIL, fuel.Id);
            Assert.Equal("Heizöl EL", new Fuel(fuel, CountryCodeType.de_DE).Name);
            Assert.Equal("Light fuel oil", new Fuel(fuel, CountryCodeType.en).Name);
            // Text that matches no known fuel gives null.
            Assert.Null(model.GetFuelFor("Kerosin"));
        }

        [Fact]
        public void HasNoMINCommand_OnlyForZfgAndZrf31()
        {
            Assert.True(DeviceType.HasNoMINCommand("ZFG"));
            Assert.True(DeviceType.HasNoMINCommand("ZRF31"));
            Assert.False(DeviceType.HasNoMINCommand("DELTA65"));
        }
    }
}
