using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LorveLia.Core
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    public class OilGasMeasType
    {

        private object[] itemsField;

        private ItemsChoiceType[] itemsElementNameField;

        [System.Xml.Serialization.XmlElementAttribute("CO2", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("CO_Dil", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("CO_Dil_Exh", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("CO_Dil_Ring", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("CO_Norm", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("CO_Norm_Exh", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("CO_Norm_Mgkwh", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("Date", typeof(System.DateTime), DataType = "date")]
        [System.Xml.Serialization.XmlElementAttribute("Efficiency", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("InstrumentId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Lambda", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("NO2_Dil", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("NO2_Norm", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("NO_Dil", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("NO_Norm", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("NOx_Dil", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("NOx_Norm", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("O2", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("O2Ref", typeof(float))]
        [System.Xml.Serialization.XmlElementAttribute("O2_Diff_Ring", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("O2_Exh", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("O2_Ring", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("OilDeriv", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("P_Draft", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("P_Ring", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("Ph_Cond", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("Q_Flue", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("SO2_Dil", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("SO2_Norm", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("SootAvg", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("Soot_1", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("Soot_2", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("Soot_3", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("T_Air", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("T_Boiler", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("T_Dew", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("T_Flue", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("T_Ring", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("Time", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Unknown", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnore()]
        public ItemsChoiceType[] ItemsElementName
        {
            get
            {
                return this.itemsElementNameField;
            }
            set
            {
                this.itemsElementNameField = value;
            }
        }

        [XmlIgnore]
        public string MeasurementName { get; set; }
        [XmlIgnore]
        public bool IsSelected { get; set; }
        [XmlIgnore]
        public DateTime Date { get => GetValue(ItemsChoiceType.Date); }
        [XmlIgnore]
        public DateTime Time { get => GetValue(ItemsChoiceType.Time); }

        private DateTime GetValue(ItemsChoiceType type)
        {
            // Date is held as a date-time, Time as "HH:mm:ss" text.
            for (int i = 0; i < ItemsElementName.Length; i++)
                if (ItemsElementName[i].Equals(type))
                    return Convert.ToDateTime(Items[i], System.Globalization.CultureInfo.InvariantCulture);
            return new DateTime();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    public class BoilerType
    {
        private string boilerManufacturerField;
        private string boilerType1Field;
        private string boilerYearField;
        private string boilerPowerField;
        private string burnerManufacturerField;
        private string burnerTypeField;
        private string burnerYearField;
        private string installationTypeField;
        private string burnerDesignField;
        private string fireplaceTypeField;
        private string airDuctField;
        private bool dataChangedField;
        private bool dataChangedFieldSpecified;

        public string BoilerManufacturer
        {
            get
            {
                return this.boilerManufacturerField;
            }
            set
            {
                this.boilerManufacturerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("BoilerType")]
        public string BoilerType1
        {
            get
            {
                return this.boilerType1Field;
            }
            set
            {
                this.boilerType1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "positiveInteger")]
        public string BoilerYear
        {
            get
            {
                return this.boilerYearField;
            }
            set
            {
                this.boilerYearField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "positiveInteger")]
        public string BoilerPower
        {
            get
            {
                return this.boilerPowerField;
            }
            set
            {
                this.boilerPowerField = value;
            }
        }

        public string BurnerManufacturer
        {
            get
            {
                return this.burnerManufacturerField;
            }
            set
            {
                this.burnerManufacturerField = value;
            }
        }

        public string BurnerType
        {
            get
            {
                return this.burnerTypeField;
            }
            set
            {
                this.burnerTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "positiveInteger")]
        public string BurnerYear
        {
            get
            {
                return this.burnerYearField;
            }
            set
            {
                this.burnerYearField = value;
            }
        }

        public string InstallationType
        {
            get
            {
                return this.installationTypeField;
            }
            set
            {
                this.installationTypeField = value;
            }
        }

        public string BurnerDesign
        {
            get
            {
                return this.burnerDesignField;
            }
            set
            {
                this.burnerDesignField = value;
            }
        }

        public string FireplaceType
        {
            get
            {
                return this.fireplaceTypeField;
            }
            set
            {
                this.fireplaceTypeField = value;
            }
        }

        public string AirDuct
        {
            get
            {
                return this.airDuctField;
            }
            set
            {
                this.airDuctField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DataChanged
        {
            get
            {
                return this.dataChangedField;
            }
            set
            {
                this.dataChangedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataChangedSpecified
        {
            get
            {
                return this.dataChangedFieldSpecified;
            }
            set
            {
                this.dataChangedFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    public class FuelType
    {

        private string nameField;

        private AggregateType aggregateField;

        private bool aggregateFieldSpecified;

        private float a2Field;

        private bool a2FieldSpecified;

        private float bField;

        private bool bFieldSpecified;

        private float cO2MaxField;

        private bool cO2MaxFieldSpecified;

        private float o2RefField;

        private bool o2RefFieldSpecified;

        private float lhvField;

        private bool lhvFieldSpecified;

        private float uhvField;

        private bool uhvFieldSpecified;

        private float v_AirDryField;

        private bool v_AirDryFieldSpecified;

        private float v_FlueDryField;

        private bool v_FlueDryFieldSpecified;

        private float v_FlueWetField;

        private bool v_FlueWetFieldSpecified;

        private float m_H2oField;

        private bool m_H2oFieldSpecified;

        private FuelIdType fuelIdField;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public AggregateType Aggregate
        {
            get
            {
                return this.aggregateField;
            }
            set
            {
                this.aggregateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AggregateSpecified
        {
            get
            {
                return this.aggregateFieldSpecified;
            }
            set
            {
                this.aggregateFieldSpecified = value;
            }
        }

        public float A2
        {
            get
            {
                return this.a2Field;
            }
            set
            {
                this.a2Field = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool A2Specified
        {
            get
            {
                return this.a2FieldSpecified;
            }
            set
            {
                this.a2FieldSpecified = value;
            }
        }

        public float B
        {
            get
            {
                return this.bField;
            }
            set
            {
                this.bField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BSpecified
        {
            get
            {
                return this.bFieldSpecified;
            }
            set
            {
                this.bFieldSpecified = value;
            }
        }

        public float CO2Max
        {
            get
            {
                return this.cO2MaxField;
            }
            set
            {
                this.cO2MaxField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CO2MaxSpecified
        {
            get
            {
                return this.cO2MaxFieldSpecified;
            }
            set
            {
                this.cO2MaxFieldSpecified = value;
            }
        }

        public float O2Ref
        {
            get
            {
                return this.o2RefField;
            }
            set
            {
                this.o2RefField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool O2RefSpecified
        {
            get
            {
                return this.o2RefFieldSpecified;
            }
            set
            {
                this.o2RefFieldSpecified = value;
            }
        }

        public float Lhv
        {
            get
            {
                return this.lhvField;
            }
            set
            {
                this.lhvField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LhvSpecified
        {
            get
            {
                return this.lhvFieldSpecified;
            }
            set
            {
                this.lhvFieldSpecified = value;
            }
        }

        public float Uhv
        {
            get
            {
                return this.uhvField;
            }
            set
            {
                this.uhvField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UhvSpecified
        {
            get
            {
                return this.uhvFieldSpecified;
            }
            set
            {
                this.uhvFieldSpecified = value;
            }
        }

        public float V_AirDry
        {
            get
            {
                return this.v_AirDryField;
            }
            set
            {
                this.v_AirDryField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool V_AirDrySpecified
        {
            get
            {
                return this.v_AirDryFieldSpecified;
            }
            set
            {
                this.v_AirDryFieldSpecified = value;
            }
        }

        public float V_FlueDry
        {
            get
            {
                return this.v_FlueDryField;
            }
            set
            {
                this.v_FlueDryField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool V_FlueDrySpecified
        {
            get
            {
                return this.v_FlueDryFieldSpecified;
            }
            set
            {
                this.v_FlueDryFieldSpecified = value;
            }
        }

        public float V_FlueWet
        {
            get
            {
                return this.v_FlueWetField;
            }
            set
            {
                this.v_FlueWetField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool V_FlueWetSpecified
        {
            get
            {
                return this.v_FlueWetFieldSpecified;
            }
            set
            {
                this.v_FlueWetFieldSpecified = value;
            }
        }

        public float M_H2o
        {
            get
            {
                return this.m_H2oField;
            }
            set
            {
                this.m_H2oField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool M_H2oSpecified
        {
            get
            {
                return this.m_H2oFieldSpecified;
            }
            set
            {
                this.m_H2oFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FuelIdType FuelId
        {
            get
            {
                return this.fuelIdField;
            }
            set
            {
                this.fuelIdField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    public class FireplaceType
    {
        private string fireplaceIdField;
        private RequiredMeasurementsType requiredMeasurementsField;
        private bool requiredMeasurementsFieldSpecified;
        private AddressType addressField;
        private string installPlaceField;
        private FuelType fuelField;
        private BoilerType boilerField;
        private TesterType testerField;
        private object[] itemsField;
        private string fireplaceNumberField;

        public string FireplaceId
        {
            get
            {
                return this.fireplaceIdField;
            }
            set
            {
                this.fireplaceIdField = value;
            }
        }

        public RequiredMeasurementsType RequiredMeasurements
        {
            get
            {
                return this.requiredMeasurementsField;
            }
            set
            {
                this.requiredMeasurementsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequiredMeasurementsSpecified
        {
            get
            {
                return this.requiredMeasurementsFieldSpecified;
            }
            set
            {
                this.requiredMeasurementsFieldSpecified = value;
            }
        }

        public AddressType Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        public string InstallPlace
        {
            get
            {
                return this.installPlaceField;
            }
            set
            {
                this.installPlaceField = value;
            }
        }

        public FuelType Fuel
        {
            get
            {
                return this.fuelField;
            }
            set
            {
                this.fuelField = value;
            }
        }

        public BoilerType Boiler
        {
            get
            {
                return this.boilerField;
            }
            set
            {
                this.boilerField = value;
            }
        }

        public TesterType Tester
        {
            get
            {
                return this.testerField;
            }
            set
            {
                this.testerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("FourPaMeasurement", typeof(FourPaMeasType))]
        [System.Xml.Serialization.XmlElementAttribute("HeatingCheck", typeof(HeatingCheckType))]
        [System.Xml.Serialization.XmlElementAttribute("OilGasMeasurement", typeof(OilGasMeasType))]
        [System.Xml.Serialization.XmlElementAttribute("SolidMeasurement", typeof(SolidMeasType))]
        [System.Xml.Serialization.XmlElementAttribute("VisualInspection", typeof(VisualInspectionType))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "nonNegativeInteger")]
        public string FireplaceNumber
        {
            get
            {
                return this.fireplaceNumberField;
            }
            set
            {
                this.fireplaceNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    public class CustomerType
    {
        private AddressType addressField;
        private List<FireplaceType> fireplaceField;
        private string customerIdField;

        public CustomerType()
        {
        }

        public CustomerType(CustomerType customer)
        {
            this.addressField = customer.addressField == null ? new AddressType() : customer.addressField;
            this.fireplaceField = customer.fireplaceField;
            this.customerIdField = customer.customerIdField;
        }

        public AddressType Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Fireplace")]
        public List<FireplaceType> Fireplace
        {
            get
            {
                return this.fireplaceField = this.fireplaceField == null ? new List<FireplaceType>() : this.fireplaceField;
            }
            set
            {
                this.fireplaceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomerId
        {
            get
            {
                return this.customerIdField;
            }
            set
            {
                this.customerIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    [System.Xml.Serialization.XmlRootAttribute("TransmissionResult", Namespace = "urn:ZIV-schema", IsNullable = false)]
    public class TransmissionResultType
    {

        private VersionType versionField;

        private InstrumentType instrumentField;

        private TransmissionStateType transmissionStateField;

        private string errorTextField;

        private string transmissionIdField;

        public VersionType Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public InstrumentType Instrument
        {
            get
            {
                return this.instrumentField;
            }
            set
            {
                this.instrumentField = value;
            }
        }

        public TransmissionStateType TransmissionState
        {
            get
            {
                return this.transmissionStateField;
            }
            set
            {
                this.transmissionStateField = value;
            }
        }

        public string ErrorText
        {
            get
            {
                return this.errorTextField;
            }
            set
            {
                this.errorTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TransmissionId
        {
            get
            {
                return this.transmissionIdField;
            }
            set
            {
                this.transmissionIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    [System.Xml.Serialization.XmlRootAttribute("InstrumentToPc", Namespace = "urn:ZIV-schema", IsNullable = false)]
    public class InstrumentToPcType
    {

        private VersionType versionField;

        private InstrumentType instrumentField;

        private System.Collections.Generic.List<CustomerType> customerField;

        private TransmissionStateType transmissionStateField;

        private string errorTextField;

        private string transmissionIdField;

        public VersionType Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public InstrumentType Instrument
        {
            get
            {
                return this.instrumentField;
            }
            set
            {
                this.instrumentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Customer")]
        public System.Collections.Generic.List<CustomerType> Customer
        {
            get
            {
                return this.customerField;
            }
            set
            {
                this.customerField = value;
            }
        }

        public TransmissionStateType TransmissionState
        {
            get
            {
                return this.transmissionStateField;
            }
            set
            {
                this.transmissionStateField = value;
            }
        }

        public string ErrorText
        {
            get
            {
                return this.errorTextField;
            }
            set
            {
                this.errorTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TransmissionId
        {
            get
            {
                return this.transmissionIdField;
            }
            set
            {
                this.transmissionIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    [System.Xml.Serialization.XmlRootAttribute("SingleStart", Namespace = "urn:ZIV-schema", IsNullable = false)]
    public class SingleStartType
    {

        private VersionType versionField;

        private FuelIdType fuelIdField;

        private bool fuelIdFieldSpecified;

        private RequiredMeasurementsType requiredMeasurementsField;

        private bool requiredMeasurementsFieldSpecified;

        private string transmissionIdField;

        public VersionType Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public FuelIdType FuelId
        {
            get
            {
                return this.fuelIdField;
            }
            set
            {
                this.fuelIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FuelIdSpecified
        {
            get
            {
                return this.fuelIdFieldSpecified;
            }
            set
            {
                this.fuelIdFieldSpecified = value;
            }
        }

        public RequiredMeasurementsType RequiredMeasurements
        {
            get
            {
                return this.requiredMeasurementsField;
            }
            set
            {
                this.requiredMeasurementsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequiredMeasurementsSpecified
        {
            get
            {
                return this.requiredMeasurementsFieldSpecified;
            }
            set
            {
                this.requiredMeasurementsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TransmissionId
        {
            get
            {
                return this.transmissionIdField;
            }
            set
            {
                this.transmissionIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    [System.Xml.Serialization.XmlRootAttribute("SingleResult", Namespace = "urn:ZIV-schema", IsNullable = false)]
    public class SingleResultType
    {

        private VersionType versionField;

        private InstrumentType instrumentField;

        private FireplaceType fireplaceField;

        private TransmissionStateType transmissionStateField;

        private string errorTextField;

        private string transmissionIdField;

        public VersionType Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public InstrumentType Instrument
        {
            get
            {
                return this.instrumentField;
            }
            set
            {
                this.instrumentField = value;
            }
        }

        public FireplaceType Fireplace
        {
            get
            {
                return this.fireplaceField;
            }
            set
            {
                this.fireplaceField = value;
            }
        }

        public TransmissionStateType TransmissionState
        {
            get
            {
                return this.transmissionStateField;
            }
            set
            {
                this.transmissionStateField = value;
            }
        }

        public string ErrorText
        {
            get
            {
                return this.errorTextField;
            }
            set
            {
                this.errorTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TransmissionId
        {
            get
            {
                return this.transmissionIdField;
            }
            set
            {
                this.transmissionIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    [System.Xml.Serialization.XmlRootAttribute("InstrumentInfo", Namespace = "urn:ZIV-schema", IsNullable = false)]
    public class InstrumentInfoType
    {

        private VersionType[] versionField;

        private InstrumentType instrumentField;

        private TransmissionStateType transmissionStateField;

        private string errorTextField;

        [System.Xml.Serialization.XmlElementAttribute("Version")]
        public VersionType[] Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public InstrumentType Instrument
        {
            get
            {
                return this.instrumentField;
            }
            set
            {
                this.instrumentField = value;
            }
        }

        public TransmissionStateType TransmissionState
        {
            get
            {
                return this.transmissionStateField;
            }
            set
            {
                this.transmissionStateField = value;
            }
        }

        public string ErrorText
        {
            get
            {
                return this.errorTextField;
            }
            set
            {
                this.errorTextField = value;
            }
        }
    }
}
