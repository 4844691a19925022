using System;
using System.Collections.Generic;

namespace Hid.Core.Helpers
{
    /// <summary>
    /// Reads the text export of the SD card: one "Key=Value" a line, the key being a ZivId name.
    /// The lines before the first First_Start fill Info, the file's header; each First_Start line
    /// opens the next system (Anlage). Blank lines, lines without '=' and unknown keys are skipped;
    /// a key given twice keeps its last value.
    /// </summary>
    public class ZIV2000Converter
    {
        public enum ZivId
        {
            // Header
            Decimal,
            DIZIVVersion,
            // Customer and system
            First_Start,
            First_Strasse,
            First_Ort,
            Br,
            // Instrument
            GNr,
            Priifer_Nr,
            // Date and time of the measurement
            Datum,
            Uhrzeit,
            // Flue-gas measurement
            Tg,
            Ta,
            Qg,
            CO2,
            CO1,
            CO2_Exh,
            CO2_A,
            O2,
            Ow,
            DZ,
            Lambda,
            NOx2_A,
            NO_A,
            NON,
            NON_A,
            NON2_A,
            NON2,
            SO2_A,
            SO2,
            // Annular gap measurement
            Tt,
            pg,
            O2_Ring,
            // CO measurement
            ThTt,
            CO_ab,
            O2_g,
        }

        public ZIV2000Converter(string[] lines)
        {
            var current = Info;
            foreach (var line in lines)
            {
                var separator = line.IndexOf('=');
                if (separator < 0)
                    continue;
                var key = line.Substring(0, separator).Trim();
                if (!Enum.IsDefined(typeof(ZivId), key))
                    continue;
                var id = (ZivId)Enum.Parse(typeof(ZivId), key);
                if (id == ZivId.First_Start)
                {
                    current = new Dictionary<ZivId, string>();
                    Anlagen.Add(current);
                }
                current[id] = line.Substring(separator + 1).Trim();
            }
        }

        public Dictionary<ZivId, string> Info { get; } = new Dictionary<ZivId, string>();
        public List<Dictionary<ZivId, string>> Anlagen { get; } = new List<Dictionary<ZivId, string>>();
    }
}
