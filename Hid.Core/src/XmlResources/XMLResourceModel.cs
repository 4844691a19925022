using System;
using System.Linq;
using System.Xml.Serialization;
using Hid.Core.Helpers;
using Hid.Core.Types;

namespace Hid.Core.XmlResources
{
    /// <summary>
    /// Reads the fuel list that Hid.Core carries as the embedded resource Fuels.xml. The list
    /// serves every country: the country picks a fuel's name (Hid.Core.Types.Fuel), not the fuel.
    /// </summary>
    public class XMLResourceModel
    {
        private static readonly Lazy<Xml2CSharp.Fuels> FuelList = new Lazy<Xml2CSharp.Fuels>(() =>
        {
            using (var stream = typeof(XMLResourceModel).Assembly.GetManifestResourceStream("Hid.Core.XmlResources.Fuels.xml"))
                return (Xml2CSharp.Fuels)new XmlSerializer(typeof(Xml2CSharp.Fuels)).Deserialize(stream);
        });

        public XMLResourceModel(CountryCodeType country)
        {
        }

        /// <summary>
        /// The fuel a ZIV file names with this text, case and surrounding blanks aside; null for
        /// a text the list does not hold.
        /// </summary>
        public Xml2CSharp.Fuel GetFuelFor(string zivText)
        {
            return FuelList.Value.Fuel.FirstOrDefault(f => string.Equals(f.Ziv, zivText?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public Xml2CSharp.Fuel GetFuel(FuelIdType id)
        {
            return FuelList.Value.Fuel.FirstOrDefault(f => f.Id == id);
        }
    }
}
