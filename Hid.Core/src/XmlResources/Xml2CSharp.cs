using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Hid.Core.Helpers;

namespace Xml2CSharp
{
    /// <summary>
    /// The fuel list, Hid.Core's embedded resource Fuels.xml.
    /// </summary>
    [XmlRoot("Fuels")]
    public class Fuels
    {
        [XmlElement("Fuel")]
        public List<Fuel> Fuel { get; set; }
    }

    /// <summary>
    /// A fuel of the list: its id, the text a ZIV file gives it, and its names by country.
    /// </summary>
    public class Fuel
    {
        [XmlAttribute]
        public Hid.Core.Types.FuelIdType Id { get; set; }

        [XmlAttribute]
        public string Ziv { get; set; }

        [XmlElement("Name")]
        public List<FuelName> Names { get; set; }

        /// <summary>
        /// The name for the country, else the first name of the list.
        /// </summary>
        public string NameFor(CountryCodeType country)
        {
            return (Names.FirstOrDefault(n => n.Country == country) ?? Names.FirstOrDefault())?.Text;
        }
    }

    public class FuelName
    {
        [XmlAttribute]
        public CountryCodeType Country { get; set; }

        [XmlText]
        public string Text { get; set; }
    }
}
