/*
 * Customer filter values. Most are single bits, but Leckmenge and Other each span several bits.
 */
namespace Hid.Core.Types
{
    public enum CustomerFilter
    {
        None = 0x00,
        SolidsMeasurement = 0x20,
        //4pa test
        FourPaTest = 0x80,
        //Heizungscheck
        HeatingCheck = 0x100,
        //Druckdifferenzmessung
        Diff_press_measurement = 0x200,
        Leckmenge = 0x7800,
        Other = 0x7E
    }
}
