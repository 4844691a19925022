namespace Hid.Core.Types
{
    /// <summary>
    /// Values are implicit, starting at UNIT_NONE = 0 and numbered in declaration order. Adding or
    /// reordering members changes every code after that point, so new units belong at the end.
    /// </summary>
    public enum UnitType
    {
        UNIT_NONE,
        UNIT_PERCENT,            // Prozent                              (%)
        UNIT_VOL_PERCENT,        // Vol. Prozent
        UNIT_DEG_C,              // Temperatureinheit                    (°C)
        UNIT_PPM,                // Konzentrationsbeispiel               (ppm)
        UNIT_MG,                 // Milligramm
        UNIT_G,                  // Gramm
        UNIT_MG_M3,              // Massenkonzentration                  (mg/m³)
        UNIT_G_M3,               // Massenkonzentration                  (g/m³)
        UNIT_MG_KWH,             // Schadstoffausstosbeispiel            (mg/kWh)
        UNIT_PA,                 // Druckeinheit ["Pascal"]              (Pa)
        UNIT_HPA,                // Druckeinheit ["HektoPascal"]         (hPa)
        UNIT_MBAR,               // Druckeinheit ["MilliBar"]            (mbar)
        UNIT_M2,                 // Flaecheneinheit                      (m²)
        UNIT_CM2,                // Flaecheneinheit - Durchlassbeispiel  (cm²),
        UNIT_POINTS,             // Punkte CO-Messung
        UNIT_MPS,                // Meter pro Sekunde"                   (m/s)
        UNIT_S_LITER,            // Standardliter
        UNIT_KW,                 // Kilowatt
        UNIT_METER,              // Meter
        UNIT_W_M2_K,             // Einheit [W/(m²K)]
    }
}
