/*
 * Defines the XML shapes of the ZIV schema that XmlSerializer reads and writes under the namespace
 * urn:ZIV-schema. Addresses, instrument details, measured values, the transmission root elements
 * and their control flags each map to one type. Properties become child elements unless marked as
 * attributes or text. Optional values use a bool companion named after the property plus
 * Specified, so a value is written only when its flag is set. The enums fix the literal text that
 * appears in the XML.
 */
using System;
using System.Xml.Serialization;
using Hid.Core.Types;

namespace LorveLia.Core
{
    [XmlType(Namespace = "urn:ZIV-schema")]
    public class AddressType
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string Postcode { get; set; }
        public string City { get; set; }
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public class InstrumentType
    {
        public string Manufacturer { get; set; }
        public string Type { get; set; }
        public string SerialNumber { get; set; }
        public string InstrumentId { get; set; }
        public string TestCenter { get; set; }
        /// <summary>
        /// DataType "date" writes only the date part in the yyyy-MM-dd form, so any time of day in
        /// LastCheckDate is dropped on output.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime LastCheckDate { get; set; }
        /// <summary>
        /// XmlSerializer pairs this flag with LastCheckDate. While it is false the element is left
        /// out, and it is set to true on reading when the element is present. XmlIgnore keeps the
        /// flag itself out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool LastCheckDateSpecified { get; set; }
        public string MaxNumCustomers { get; set; }
        public string NumCustomers { get; set; }
        public string NumMeasurements { get; set; }
    }

    /// <summary>
    /// A measured value with its unit; a value the instrument marked invalid carries Error.
    /// </summary>
    [XmlType(Namespace = "urn:ZIV-schema")]
    public class MeasValueType
    {
        /// <summary>
        /// Unit, Average and Error become attributes of the element, and Value becomes its text
        /// content, so one value is a single element with up to three attributes around a number.
        /// </summary>
        [XmlAttribute]
        public UnitType Unit { get; set; }
        [XmlAttribute]
        public AvgType Average { get; set; }
        [XmlIgnore]
        public bool AverageSpecified { get; set; }
        [XmlAttribute]
        public ErrorType Error { get; set; }
        /// <summary>
        /// Error is written only while this flag is true. In DataServiceTests it is true only for a
        /// value marked ERR_NOT_VALID and false for a valid reading.
        /// </summary>
        [XmlIgnore]
        public bool ErrorSpecified { get; set; }
        [XmlText]
        public float Value { get; set; }
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    [XmlRoot("PcToInstrument", Namespace = "urn:ZIV-schema", IsNullable = false)]
    public class PcToInstrumentType
    {
        public ControlType Control { get; set; }
        /// <summary>
        /// XmlElement on the array writes each customer as a sibling Customer element directly
        /// under the root, with no wrapper element. A null array writes none.
        /// </summary>
        [XmlElement("Customer")]
        public CustomerType[] Customer { get; set; }
        [XmlAttribute]
        public string TransmissionId { get; set; }
    }

    /// <summary>
    /// This root carries nothing but the TransmissionId attribute.
    /// </summary>
    [XmlType(Namespace = "urn:ZIV-schema")]
    [XmlRoot("TransmissionInfo", Namespace = "urn:ZIV-schema", IsNullable = false)]
    public class TransmissionInfoType
    {
        [XmlAttribute]
        public string TransmissionId { get; set; }
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public class ControlType
    {
        /// <summary>
        /// Both delete flags follow the Specified pattern, so an unset flag leaves its element out
        /// of the XML rather than writing false.
        /// </summary>
        public bool DeleteMeasurements { get; set; }
        [XmlIgnore]
        public bool DeleteMeasurementsSpecified { get; set; }
        public bool DeleteCustomers { get; set; }
        [XmlIgnore]
        public bool DeleteCustomersSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public enum VersionType
    {
        /// <summary>
        /// XmlEnum makes the XML text "1.00" or "2.00" rather than the member names Item100 and
        /// Item200.
        /// </summary>
        [XmlEnum("1.00")]
        Item100,
        [XmlEnum("2.00")]
        Item200,
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public enum TransmissionStateType
    {
        /// <summary>
        /// Without XmlEnum the member names appear in the XML exactly as written, for example
        /// STATE_OK.
        /// </summary>
        STATE_OK,
        STATE_ERROR,
    }

    /// <summary>
    /// The measurements a request asks for, by the kinds that FireplaceType.Items holds.
    /// </summary>
    [XmlType(Namespace = "urn:ZIV-schema")]
    [Flags]
    public enum RequiredMeasurementsType
    {
        /// <summary>
        /// The values are distinct powers of two, so several kinds can be combined in one value.
        /// XmlSerializer writes a combination as space-separated names: for example, 9 is written
        /// as "OilGasMeasurement HeatingCheck".
        /// </summary>
        OilGasMeasurement = 1,
        SolidMeasurement = 2,
        FourPaMeasurement = 4,
        HeatingCheck = 8,
        VisualInspection = 16,
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public class TesterType
    {
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public class FourPaMeasType
    {
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public class HeatingCheckType
    {
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public class SolidMeasType
    {
    }

    [XmlType(Namespace = "urn:ZIV-schema")]
    public class VisualInspectionType
    {
    }
}
