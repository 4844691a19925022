/*
 * Measurement program numbers. Value 6 is skipped, so the values run from 0 to 5 and from 7 to 14,
 * with 0xFF marking Invalid.
 */
namespace Hid.Core.Types
{
    public enum Measurements
    {
        Abgasmessung			=0,
        CO_Messung				=1,
        Programm_3				=2,
        Programm_4				=3,
        Ringspaltmessung		=4,
        Feststoffmessung		=5,
        VierPa_Messung			=7,
        Abgas_Ringspalt			=8,
        Normal					=9,
        Scanning				=10,
        CO_TestGas				=11,
        O2_TestGas				=12,
        CO_Ambient				=13,
        CO2_Tracer				=14,
        Invalid                 =0xFF
    };
}
