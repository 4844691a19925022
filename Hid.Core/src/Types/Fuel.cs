using Hid.Core.Helpers;

namespace Hid.Core.Types
{
    /// <summary>
    /// A fuel of the fuel list, named in the language of the country asked for.
    /// </summary>
    public class Fuel
    {
        public Fuel(Xml2CSharp.Fuel fuel, CountryCodeType country)
        {
            FuelId = fuel.Id;
            Name = fuel.NameFor(country);
        }

        public FuelIdType FuelId { get; }
        public string Name { get; }
    }
}
