/*
 * Imports an instrument's SD-card export into an InstrumentToPcType that holds the instrument and
 * a list of customers, each with fireplaces and their measurements. Constructing the service opens
 * a file dialog at once. GetInstumentToPCTypeFromSdCard later reads the chosen file as ISO-8859-1
 * lines. If any line contains an XML declaration, the file goes to XmlDecoderService; otherwise
 * ZIV2000Converter splits the lines into per-record key/value dictionaries, which ConvertToZiv
 * maps into flue-gas, Ringspalt and CO measurement groups. The Instrument and Customers
 * properties, the group flags and the counter are instance fields, so they persist across records
 * and across repeated calls on one instance.
 */
using Hid.Core.Helpers;
using Hid.Core.Types;
using Hid.Core.XmlResources;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Xml2CSharp;

namespace LorveLia.Core.Service
{
    /// <summary>
    /// Import SD-Karte
    /// </summary>
    public class DataSDService
    {
        /// <summary>
        /// Selects the import path; CheckFileType sets it from the file content, not from the
        /// extension the dialog filtered on.
        /// </summary>
        private enum EFileType
        {
            xml = 0,
            ziv = 1,
        }

        /// <summary>
        /// Set when a record yields a flue-gas value, including the O2 reference value, and never
        /// cleared. Once one record sets it, later records also reach CreateAbgasMeasurement, which
        /// then adds nothing when their list is empty.
        /// </summary>
        private bool _IsAbgasMessung;
        /// <summary>
        /// Set by the ThTt, CO_ab and O2_g keys; like the other flags it stays set for the rest of
        /// the instance's life.
        /// </summary>
        private bool _IsCoMessung;
        /// <summary>
        /// Set by parsable Tt, pg and O2_Ring values.
        /// </summary>
        private bool _IsRingspaltMessung;

        /// <summary>
        /// Created and shown in the constructor; afterwards GetInstumentToPCTypeFromSdCard reads
        /// only its FileName.
        /// </summary>
        private OpenFileDialog _openFileDialog;

        private string _filename;
        /// <summary>
        /// Created on first access. ConvertToZiv writes SerialNumber, Manufacturer, InstrumentId
        /// and NumMeasurements into this same object for all records.
        /// </summary>
        public InstrumentType Instrument
        {
            // The ?? with assignment creates the instance once; setting null makes the next read
            // create a fresh empty one.
            get => _instrument ?? (_instrument = new InstrumentType());
            set => _instrument = value;
        }

        /// <summary>
        /// Created on first access and kept for the instance's lifetime, so each ZIV import adds
        /// to, and merges with, customers already in the list.
        /// </summary>
        public List<CustomerType> Customers
        {
            // Same lazy creation as Instrument; assigning null here resets the list on the next
            // read.
            get => _customers ?? (_customers = new List<CustomerType>());
            set => _customers = value;
        }

        private InstrumentType _instrument;
        private List<CustomerType> _customers;

        /// <summary>
        /// Counts the measurement groups created by the three Create methods over all records; it
        /// is not reset between calls.
        /// </summary>
        private int _numberMeasurements;

        /// <summary>
        /// Null or false when the dialog was cancelled or closed; only an explicit true lets an
        /// import run.
        /// </summary>
        private bool? success = false;      // return OpenFileDialog
        /// <summary>
        /// Defaults to ziv, but CheckFileType always overwrites it before it is read.
        /// </summary>
        private EFileType _fileType = EFileType.ziv;


        /// <summary>
        /// Blocks on the modal file dialog during construction, so creating the service is itself
        /// the file-selection step; the dialog result is stored for the later import call.
        /// </summary>
        public DataSDService()
        {
            // Filter entries are description|pattern pairs; the ZIV entry comes first and is
            // therefore the default selection.
            _openFileDialog = new OpenFileDialog
            {
                Filter = "ZIV Dateien|*.ziv|xml Dateien|*.xml|alle Dateien|*.*"
            };
            success = _openFileDialog.ShowDialog();
        }

        /// <summary>
        /// Scans every line for an XML declaration anywhere in it. The first hit picks xml and
        /// stops; a file without one, including an empty file, is treated as ziv.
        /// </summary>
        private void CheckFileType(string[] lines)
        {
            foreach (var line in lines)
            {
                if (line.Contains("<?xml"))
                {
                    _fileType = EFileType.xml;
                    return;
                }
            }

            _fileType = EFileType.ziv;
            return;
        }/* private void CheckFileType(string[] lines) */

        /// <summary>
        /// Returns null when the dialog was not confirmed or reading throws an IOException.
        /// Otherwise it returns the chosen decoder's result, which on the ZIV path is also null
        /// when no records were found.
        /// </summary>
        public InstrumentToPcType GetInstumentToPCTypeFromSdCard()
        {
            if (success == true)
            {
                _filename = _openFileDialog.FileName;

                try
                {
                    // Reads the whole file with ISO-8859-1, so each byte maps to exactly one
                    // character regardless of content.
                    string[] lines = System.IO.File.ReadAllLines(_filename, Encoding.GetEncoding("ISO-8859-1"));

                    CheckFileType(lines);

                    // Both switch branches replace this instance.
                    InstrumentToPcType instrumentToPcType = new InstrumentToPcType();

                    switch (_fileType)
                    {

                        case EFileType.xml:
                            // The XML path decodes from the file name again rather than from the
                            // lines already read; those lines only served the format check.
                            XmlDecoderService importXml = new XmlDecoderService();
                            importXml.Decode("import", _filename);
                            // The decoder's InstrumentToPc is returned as is; this service's
                            // Instrument and Customers are not touched on the XML path.
                            instrumentToPcType = importXml.InstrumentToPc;
                            break;

                        case EFileType.ziv:
                            instrumentToPcType = ConvertToZiv(lines);
                            break;
                    }/* switch (_fileType) */

                    return instrumentToPcType;
                }
                catch (IOException)
                {
                    // Only IOException is caught; exceptions from decoding or conversion propagate
                    // to the caller.
                    return null;
                }
            }/* if (success == true) */
            else
            {
                return null;
            }
        }/* public InstrumentToPcType GetInstumentToPCTypeFromSdCard() */

        /// <summary>
        /// Walks every record (Anlage) produced by ZIV2000Converter and turns its keyed string
        /// values into typed measurement items. It groups them into up to three OilGasMeasType
        /// entries and attaches these to a fireplace under a customer keyed by name, merging with
        /// customers the service already holds.
        /// </summary>
        private InstrumentToPcType ConvertToZiv(string[] lines)
        {
            Hid.Core.Helpers.ZIV2000Converter converter = new Hid.Core.Helpers.ZIV2000Converter(lines);

            // With no records, null is returned before the number format is built, so the version
            // message box is never shown.
            if (converter.Anlagen.Count == 0)
            {
                return null;
            }

            // Every float parse in the record loop uses this format, whose decimal separator comes
            // from the file header when present.
            NumberFormatInfo nf = GetNumberFormat(converter);
            // Shows an advisory message box for older instrument versions; the import continues
            // either way.
            CheckForNewVersion(converter, nf);

            foreach (Dictionary<ZIV2000Converter.ZivId, string> anlage in converter.Anlagen)
            {
                //
                // Init
                //
                FuelType fuelType = null;

                // Stays null unless the record has a Datum entry that parses together with its
                // time; without it the measurement groups carry no Date or Time items.
                DateTime? measureDate = null;

                // Each value list has a parallel choice list. Every Add to one is paired with an
                // Add to the other so their indexes match when they become Items and
                // ItemsElementName.
                List<object> measAbgasItems = new List<object>();
                List<ItemsChoiceType> measAbgasItemsChoice = new List<ItemsChoiceType>();

                // Ringspalt values (Tt, pg, O2_Ring) collect here for the Ringspaltmessung group.
                List<object> measRingItems = new List<object>();
                List<ItemsChoiceType> measRingItemsChoice = new List<ItemsChoiceType>();

                // CO values (ThTt, CO_ab, O2_g) collect here for the CO-Messung group.
                List<object> measCOItems = new List<object>();
                List<ItemsChoiceType> measCOItemsChoice = new List<ItemsChoiceType>();

                //
                // Customer
                //

                AddressType addressType = new AddressType();

                // Default fireplace number, used when the name field carries no '@' suffix; it is
                // reset for each record.
                string fireplaceNumber = "1";

                // Each key of the record is handled in the dictionary's enumeration order, which
                // also fixes the order of items within each measurement group.
                foreach (KeyValuePair<ZIV2000Converter.ZivId, string> zivValue in anlage)
                {
                    // A fresh value object for each key, so no two items share one instance.
                    MeasValueType measValueType = new MeasValueType();
                    float measValue = 0.0f;

                    // Keys not listed in the switch are ignored.
                    switch (zivValue.Key)
                    {

                        /// Anlage
                        case ZIV2000Converter.ZivId.First_Start:
                            // The name field packs the customer name and fireplace number as
                            // name@number. For example, abc@2 gives name abc and fireplace 2,
                            // while abc alone makes kundename[1] throw; that exception is
                            // swallowed and the fireplace stays 1. Text after a second '@' is
                            // ignored.
                            string[] kundename = zivValue.Value.Split('@');

                            addressType.Name = kundename[0];

                            try
                            {
                                fireplaceNumber = kundename[1];
                            }/* try */

                            catch (IndexOutOfRangeException)
                            {
                                // do nothing
                            }
                            break;

                        case ZIV2000Converter.ZivId.First_Strasse:
                            // A null street becomes an empty string; the Ort value is stored
                            // unchanged as Postcode.
                            addressType.Street = zivValue.Value ?? "";
                            break;

                        case ZIV2000Converter.ZivId.First_Ort:
                            addressType.Postcode = zivValue.Value;
                            break;

                        /// Kundendaten
                        case ZIV2000Converter.ZivId.Br:
                            // Fuel names are looked up in the de_DE resources; an unknown name
                            // yields null.
                            XMLResourceModel rm = new XMLResourceModel(CountryCodeType.de_DE);
                            Xml2CSharp.Fuel zivFuel = rm.GetFuelFor(zivValue.Value);

                            if (zivFuel == null)
                            {
                                // continue moves on to the next key of the record and leaves
                                // fuelType as it was: null unless an earlier fuel key set it.
                                continue;
                            }

                            // Only FuelId and Name of the wrapped fuel are used below.
                            Hid.Core.Types.Fuel fuel = new Hid.Core.Types.Fuel(zivFuel, CountryCodeType.de_DE);  // kein Übersetzung notwendig! 

                            // A second fuel key reuses the same FuelType and overwrites its id and
                            // name.
                            fuelType = fuelType ?? new FuelType();
                            // The id is turned into its string form and parsed back as the
                            // FuelIdType member of the same name.
                            fuelType.FuelId = (FuelIdType)Enum.Parse(typeof(FuelIdType), $"{fuel?.FuelId}");
                            fuelType.Name = fuel?.Name;

                            break;

                        /// Abgasmessung                           
                        case ZIV2000Converter.ZivId.Tg:
                            // A value that fails to parse with the file's number format is dropped
                            // without notice, and the group flag is not set by it.
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {

                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_DEG_C;

                                // Flue temperature is stored in degrees Celsius under the T_Flue
                                // choice.
                                measAbgasItemsChoice.Add(ItemsChoiceType.T_Flue);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.Qg:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {

                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PERCENT;

                                measAbgasItemsChoice.Add(ItemsChoiceType.Q_Flue);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.CO2:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {

                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_VOL_PERCENT;

                                measAbgasItemsChoice.Add(ItemsChoiceType.CO2);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.CO1:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_MG_KWH;

                                measValueType.AverageSpecified = true;
                                measValueType.Average = AvgType.AVG_30;

                                // CO here is a 30-second average and goes into the flue-gas
                                // list, so it counts as a flue-gas measurement.
                                measAbgasItemsChoice.Add(ItemsChoiceType.CO_Norm_Mgkwh);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        // CO2_Exh and CO2_A both map to the CO_Dil choice in ppm, so a record
                        // holding both yields two CO_Dil items.
                        case ZIV2000Converter.ZivId.CO2_Exh:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.CO_Dil);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.NOx2_A:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.NOx_Dil);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        // O2 is stored in vol% and marked as a 30-second average, like CO1 above.
                        case ZIV2000Converter.ZivId.O2:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_VOL_PERCENT;

                                measValueType.AverageSpecified = true;
                                measValueType.Average = AvgType.AVG_30;

                                measAbgasItemsChoice.Add(ItemsChoiceType.O2);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.DZ:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_HPA;

                                measAbgasItemsChoice.Add(ItemsChoiceType.P_Draft);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        // Tt is read as the Ringspalt temperature in degrees Celsius.
                        case ZIV2000Converter.ZivId.Tt:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_DEG_C;

                                measRingItemsChoice.Add(ItemsChoiceType.T_Ring);
                                measRingItems.Add(measValueType);

                                _IsRingspaltMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.pg:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_HPA;

                                measRingItemsChoice.Add(ItemsChoiceType.P_Ring);
                                measRingItems.Add(measValueType);

                                _IsRingspaltMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.O2_Ring:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_VOL_PERCENT;

                                measRingItemsChoice.Add(ItemsChoiceType.O2_Diff_Ring);
                                measRingItems.Add(measValueType);


                                // O2_Ring is stored twice: the read value as O2_Diff_Ring in vol%,
                                // and its complement to 21 as O2_Ring in percent. A reading of
                                // 20.2 gives an O2_Ring of about 0.8. The second item is a new
                                // object, so the first keeps its own value.
                                measValueType = new MeasValueType
                                {
                                    Value = 21.0f - measValue,
                                    Unit = UnitType.UNIT_PERCENT
                                };
                                measRingItemsChoice.Add(ItemsChoiceType.O2_Ring);
                                measRingItems.Add(measValueType);

                                _IsRingspaltMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.ThTt:
                            /// CO
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                // ThTt is stored as a CO value in the CO list.
                                measCOItemsChoice.Add(ItemsChoiceType.CO_Dil_Ring);
                                measCOItems.Add(measValueType);

                                _IsCoMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.CO_ab:
                            /// CO
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                // CO_ab is also stored in the CO list.
                                measCOItemsChoice.Add(ItemsChoiceType.CO_Norm_Exh);
                                measCOItems.Add(measValueType);

                                _IsCoMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.Lambda:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_NONE;

                                measAbgasItemsChoice.Add(ItemsChoiceType.Lambda);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.CO2_A:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.CO_Dil);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        // NO_A, NON2_A and SO2_A map to Dil choices, while NON, NON2 and SO2 map
                        // to the matching Norm choices, all in ppm.
                        case ZIV2000Converter.ZivId.NO_A:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.NO_Dil);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.NON:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.NO_Norm);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.NON2_A:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.NO2_Dil);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.NON2:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.NO2_Norm);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.SO2_A:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.SO2_Dil);
                                measAbgasItems.Add(measValueType);


                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        case ZIV2000Converter.ZivId.SO2:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_PPM;

                                measAbgasItemsChoice.Add(ItemsChoiceType.SO2_Norm);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        // O2_g goes into the CO group as O2_Exh, not into the flue-gas group.
                        case ZIV2000Converter.ZivId.O2_g:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_VOL_PERCENT;

                                measCOItemsChoice.Add(ItemsChoiceType.O2_Exh);
                                measCOItems.Add(measValueType);

                                _IsCoMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        /// Messgerät
                        case ZIV2000Converter.ZivId.GNr:
                            // Every record with a GNr key overwrites the same Instrument, so the
                            // last record's serial number wins; the manufacturer is a fixed
                            // string.
                            Instrument.SerialNumber = zivValue.Value;
                            Instrument.Manufacturer = "SELROVIA GmbH";
                            break;

                        // Ambient air temperature joins the flue-gas group as T_Air.
                        case ZIV2000Converter.ZivId.Ta:
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_DEG_C;

                                measAbgasItemsChoice.Add(ItemsChoiceType.T_Air);
                                measAbgasItems.Add(measValueType);

                                _IsAbgasMessung = true;
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;

                        // Priifer_Nr becomes the instrument's InstrumentId; the last record with
                        // this key wins.
                        case ZIV2000Converter.ZivId.Priifer_Nr:
                            Instrument.InstrumentId = zivValue.Value;
                            break;

                        // unknown          
                        case ZIV2000Converter.ZivId.NON_A:
                            // NON_A is added under the Unknown choice but sets no flag, so it only
                            // reaches a group when _IsAbgasMessung is already set by another
                            // value.
                            if (float.TryParse(zivValue.Value, NumberStyles.Float, nf, out measValue))
                            {
                                measValueType.Value = measValue;
                                measValueType.Unit = UnitType.UNIT_NONE;

                                measAbgasItemsChoice.Add(ItemsChoiceType.Unknown);
                                measAbgasItems.Add(measValueType);
                            }/* if (float.TryParse(zivValue.Value out measValue) */
                            break;
                    }/* case */
                }/* foreach KeyValuePair<ZivId, string> zivValue */


                /// Restliche Messwerte 
                try
                {
                    // Without a usable fuel line fuelType is still null, and without a parsable Ow
                    // key there is no value: either way the catch below skips the O2 reference
                    // value entirely, and the rest of the record is kept.
                    fuelType.O2Ref = float.Parse(anlage[ZIV2000Converter.ZivId.Ow], NumberStyles.Float, nf);
                    // The Specified flag follows the XmlSerializer convention for optional
                    // value-type members.
                    fuelType.O2RefSpecified = true;

                    measAbgasItemsChoice.Add(ItemsChoiceType.O2Ref);
                    // O2Ref is added as a bare float, not wrapped in a MeasValueType like the
                    // other values.
                    measAbgasItems.Add(fuelType.O2Ref);

                    // The O2 reference alone sets the flue-gas flag, so a record holding only Ow
                    // with a known fuel still yields an Abgasmessung group.
                    _IsAbgasMessung = true;
                }/* try */
                catch (Exception e) when (e is NullReferenceException || e is KeyNotFoundException || e is FormatException)
                {
                }/* try */

                /// Format Date
                try
                {
                    // Date and time are joined with a space and parsed with the current culture. A
                    // FormatException is caught below and leaves measureDate null.
                    if (anlage.ContainsKey(ZIV2000Converter.ZivId.Datum))
                    {
                        /// Datum
                        string yyyymmdd = anlage[ZIV2000Converter.ZivId.Datum];
                        string hhmmss = anlage[ZIV2000Converter.ZivId.Uhrzeit];

                        DateTime date = DateTime.Parse(yyyymmdd + " " + hhmmss);
                        measureDate = date;
                    }/* AnlageZIV2000Converter.ZivId.Datum */
                }/* try */
                catch (FormatException)
                {
                }/* try */

                // Collects up to three groups for this record, in the fixed order flue gas,
                // Ringspalt, CO.
                List<OilGasMeasType> oilGasMeasList = new List<OilGasMeasType>();

                /// Abgasmessung
                if (_IsAbgasMessung)
                {
                    // The Create methods append Date and Time items to the lists passed in and add
                    // the group to oilGasMeasList.
                    CreateAbgasMeasurement(measureDate, measAbgasItems, measAbgasItemsChoice, oilGasMeasList);

                }/* if (_IsAbgasMessung) */

                /// Ringspaltmessung
                if (_IsRingspaltMessung)
                {
                    CreateRingMeasurement(measureDate, measRingItems, measRingItemsChoice, oilGasMeasList);
                }/* if (_IsRingspaltMessung) */

                if (_IsCoMessung)
                {
                    CreateCoMeasurement(measureDate, measCOItems, measCOItemsChoice, oilGasMeasList);

                }/* if (_IsCoMessung) */


                // create fireplace
                FireplaceType fp = new FireplaceType
                {
                    Fuel = fuelType,
                    Address = addressType,
                    FireplaceNumber = fireplaceNumber,
                    Items = oilGasMeasList.ToArray()
                };

                // create customer
                CustomerType customer = new CustomerType
                {
                    CustomerId = addressType.Name,
                    Fireplace = new List<FireplaceType> { fp }
                };

                // get existing or create new customer
                CustomerType existCustomer = Customers.Find(c => c.CustomerId.Equals(customer.CustomerId));
                // Customers match by name through CustomerId; a new name adds the whole customer
                // with its single fireplace.
                if (existCustomer == null)
                {
                    // no existing customer, add new
                    Customers.Add(customer);
                }
                else
                {
                    // customer exists, get existing or create new fireplace
                    FireplaceType existFp = existCustomer.Fireplace.Find(fx => fx.FireplaceNumber.Equals(fp.FireplaceNumber));

                    // Within a known customer, fireplaces match on the FireplaceNumber string, so
                    // 1 and 01 are different fireplaces.
                    if (existFp == null)
                    { // fireplace not exists, add new fireplace
                        existCustomer.Fireplace.AddRange(customer.Fireplace);
                    }
                    else
                    {
                        // Merging keeps the stored groups first and appends this record's groups;
                        // the duplicate removal below relies on that order.
                        List<OilGasMeasType> mergedItems = new List<OilGasMeasType>();
                        // Fireplaces created by this method get Items from an OilGasMeasType list,
                        // so this array cast holds for them.
                        mergedItems.AddRange((OilGasMeasType[])existFp.Items);
                        mergedItems.AddRange(oilGasMeasList);

                        // check for duplicate measurement variants
                        foreach (var duplicate in mergedItems.GroupBy(m => m.MeasurementName).Where(g => g.Count() > 1).Select(y => new { Element = y.Key, Counter = y.Count() }).ToList())
                        {
                            // select all measurements variants
                            List<OilGasMeasType> dup = mergedItems.FindAll(m => m.MeasurementName.Equals(duplicate.Element));
                            // take all without the newest
                            for (int i = 0; i < duplicate.Counter - 1; i++)
                            {
                                // Removes the first Counter - 1 matches and keeps the last one.
                                // Existing items come first in mergedItems and this import's items
                                // are appended after them, so the entry from the current file wins.
                                // Example: two stored "Abgasmessung" plus one new gives Counter 3,
                                // removes two, keeps the new one.
                                mergedItems.Remove(dup[i]);
                            }
                        }

                        // assign merged fireplace
                        existFp.Items = mergedItems.ToArray();
                    }/* else fireplace exists */
                }/* else customer exists */
            }/* foreach Dictionary<ZivId, string> anlage */

            // Written once after all records as the decimal string of the running total. For
            // example, three records that each produce a flue-gas and a CO group give 6, plus
            // whatever earlier calls on this instance counted.
            Instrument.NumMeasurements = "" + _numberMeasurements;
            // Returns the service's shared Instrument and Customers objects by reference, so a
            // later import on this instance changes what an earlier result refers to.
            return new InstrumentToPcType
            {
                Instrument = Instrument,
                Customer = Customers
            };

        }/* private InstrumentToPcType ConvertToZiv(string[] lines)*/

        /** Es muss min. 1 Wert in den Abgas Daten sein */
        private void CreateAbgasMeasurement(DateTime? measureDate, List<object> measAbgasItems, List<ItemsChoiceType> measAbgasItemsChoice, List<OilGasMeasType> oilGasMeasList)
        {  /* min. 1 Wert */
            // A group is created only from at least one measured value; Date and Time alone never
            // make a group.
            if (measAbgasItems.Count > 0)
            {/* Abgas uhrzeit date */
                if (measureDate != null)
                {
                    // The DateTime goes in boxed under the Date choice and the same moment as an
                    // HH:mm:ss string under Time, keeping both lists aligned.
                    measAbgasItemsChoice.Add(ItemsChoiceType.Date);
                    measAbgasItems.Add(measureDate);

                    measAbgasItemsChoice.Add(ItemsChoiceType.Time);
                    measAbgasItems.Add(measureDate?.ToString("HH:mm:ss"));
                }/* Abgas uhrzeit date */

                // IsSelected is true for every imported group; MeasurementName is the key the
                // fireplace merge uses to replace older groups.
                OilGasMeasType type = new OilGasMeasType
                {
                    IsSelected = true,
                    MeasurementName = "Abgasmessung",
                    Items = measAbgasItems.ToArray(),
                    ItemsElementName = measAbgasItemsChoice.ToArray()
                };

                oilGasMeasList.Add(type);

                // Counted only when a group is actually added.
                _numberMeasurements++;
            }/* if (measAbgasItems.Count > 0) */
        }/* private void CreateAbgasMeasurement() */

        /// <summary>
        /// Same steps as CreateAbgasMeasurement, applied to the Ringspalt lists under the name
        /// Ringspaltmessung.
        /// </summary>
        private void CreateRingMeasurement(DateTime? measureDate, List<object> measRingItems, List<ItemsChoiceType> measRingItemsChoice, List<OilGasMeasType> oilGasMeasList)
        {/* at least 1 value */
            if (measRingItems.Count > 0)
            {/* exist Ring uhrzeit date */
                if (measureDate != null)
                {
                    measRingItemsChoice.Add(ItemsChoiceType.Date);
                    measRingItems.Add(measureDate);

                    measRingItemsChoice.Add(ItemsChoiceType.Time);
                    measRingItems.Add(measureDate?.ToString("HH:mm:ss"));
                }/* Ring uhrzeit */

                OilGasMeasType type = new OilGasMeasType
                {
                    IsSelected = true,
                    MeasurementName = "Ringspaltmessung",
                    Items = measRingItems.ToArray(),
                    ItemsElementName = measRingItemsChoice.ToArray()
                };

                oilGasMeasList.Add(type);

                _numberMeasurements++;
            }/* if (measRingItems.Count > 0) */
        }/* private void CreateRingMeasurement() */

        /// <summary>
        /// Same steps again for the CO lists, under the name CO-Messung.
        /// </summary>
        private void CreateCoMeasurement(DateTime? measureDate, List<object> measCOItems, List<ItemsChoiceType> measCOItemsChoice, List<OilGasMeasType> oilGasMeasList)
        {
            if (measCOItems.Count > 0)
            {
                if (measureDate != null)
                {
                    measCOItemsChoice.Add(ItemsChoiceType.Date);
                    measCOItems.Add(measureDate);

                    measCOItemsChoice.Add(ItemsChoiceType.Time);
                    measCOItems.Add(measureDate?.ToString("HH:mm:ss"));
                }/* if measureDate*/

                OilGasMeasType type = new OilGasMeasType
                {
                    IsSelected = true,
                    MeasurementName = "CO-Messung",
                    Items = measCOItems.ToArray(),
                    ItemsElementName = measCOItemsChoice.ToArray()
                };
                oilGasMeasList.Add(type);

                _numberMeasurements++;
            }/* if measCOItems.Count > 0 */
        }/* private void CreateCoMeasurement(*/

        /// <summary>
        /// Builds a number format whose only customized setting is the decimal separator from the
        /// header's Decimal entry. Without that entry the separator stays the invariant period, so
        /// a value like 12,5 fails to parse with NumberStyles.Float and is dropped.
        /// </summary>
        private static NumberFormatInfo GetNumberFormat(Hid.Core.Helpers.ZIV2000Converter converter)
        {
            NumberFormatInfo nf = new NumberFormatInfo();

            if (converter.Info.TryGetValue(ZIV2000Converter.ZivId.Decimal, out var separator))
            {
                nf.NumberDecimalSeparator = separator;
            }/* if (converter.Info.TryGetValue(Decimal)) */

            return nf;
        }/* private static NumberFormatInfo GetNumberFormat(ZIV2000Converter converter) */


        /// <summary>
        /// Reads the version from the header with the file's number format. For 2.18 or lower it
        /// shows a German information box telling the user to update the instrument, because not
        /// all values are supported over the SD card; it only informs and then returns.
        /// </summary>
        private static void CheckForNewVersion(Hid.Core.Helpers.ZIV2000Converter converter, NumberFormatInfo nf)
        {
            // With a comma separator, a version written 2,18 parses to 2.18 and triggers the
            // message, while 2,19 does not.
            if (float.Parse(converter.Info[ZIV2000Converter.ZivId.DIZIVVersion], NumberStyles.Float, nf) <= 2.18f)
            {
                // Gerät updaten!
                MessageBox.Show("Bitte update Sie Ihr Messgerät!" + "\n\n" +
                                "Es werden derzeit nicht alle Messwerte über" + "\n" +
                                "SD-Karte von der neuen ZIV Schnittstelle (xml)" + "\n" +
                                "unterstützt.",
                                        "Hinweis", MessageBoxButton.OK, MessageBoxImage.Information);
            }/* if (Version <= 2.18) */
        }/* private static void CheckForNewVersion(ZIV2000Converter converter, NumberFormatInfo nf)*/
    }
}
