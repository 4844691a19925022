/*
 * Fuel identifiers numbered in order from 0, so FUEL_OTHER is 14. Inserting a new value before it
 * would shift every later number.
 */
namespace Hid.Core.Types
{
    public enum FuelIdType
    {
        FUEL_LIGHT_OIL = 0,
        FUEL_NAT_GAS,
        FUEL_CITY_GAS,
        FUEL_COKE_GAS,
        FUEL_PROPANE,
        FUEL_BUTANE,
        FUEL_HEAVY_OIL,
        FUEL_BROWN_COAL,
        FUEL_HARD_COAL,
        FUEL_PELLETS,
        FUEL_RAPE_OIL,
        FUEL_LEAN_COAL,
        FUEL_WOOD,
        FUEL_BRIQUETTES,
        FUEL_OTHER,          // new value where fuel name is in "programText"

    }
}
