using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum AggregateType {
    
    AGGR_LIQUID,
    
    AGGR_GAS,
    
    AGGR_SOLID_BIO,
    
    AGGR_SOLID_FOSSILE,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum AvgType {
    
    AVG_NONE,
    
    AVG_30,
    
    AVG_900,
    
    AVG_1800,
    
    AVG_3M,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum BoilerThermTypeType {
    
    THERM_NONE,
    
    THERM_ROOM,
    
    THERM_ROOM_TIME,
    
    THERM_OUT,
    
    THERM_OUT_TIME,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum DimensioningType {
    
    DIM_OK,
    
    DIM_TOO_HIGH,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum ErrorType {
    
    ERR_NONE,
    
    ERR_OVERFLOW,
    
    ERR_NOT_VALID,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum FloorTypeType {
    
    FLOOR_HAND,
    
    FLOOR_ROOM,
    
    FLOOR_TIME,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum FuelIdType {
    
    FUEL_LIGHT_OIL,
    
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
    
    FUEL_WOOD_CHIPS,
    
    FUEL_WOOD_SHAVINGS,
    
    FUEL_GRAIN,
    
    FUEL_BIO_GAS,
    
    FUEL_OTHER,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum HotWaterProductionType {
    
    WATER_COMBI_BEFORE_1978,
    
    WATER_COMBI_1978_1986,
    
    WATER_COMBI_GOOD,
    
    WATER_SEP_CENTRAL_ELECTRIC,
    
    WATER_SEP_CENTRAL_GAS,
    
    WATER_SEP_GAS_FLOW,
    
    WATER_SEP_ELECTRIC_STORAGE,
    
    WATER_SEP_ELECTRIC_FLOW_HYDRAULIC,
    
    WATER_SEP_ELECTRIC_FLOW_ELECTRONIC,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
public enum HydBalType {
    
    HYD_NONE,
    
    HYD_ALMOST,
    
    HYD_GOOD,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema")]
[System.FlagsAttribute()]
public enum InstrumentPropertiesType {
    
    PROP_CUST_NUMBER = 1,
    
    PROP_CUST_NAME = 2,
    
    PROP_INST_NUMBER = 4,
    
    PROP_INST_TYPE = 8,
    
    PROP_FIREPLACE_ID = 16,
    
    PROP_TESTER = 32,
    
    PROP_EDITABLE = 64,
    
    PROP_ERASE = 128,
    
    PROP_SINGLE = 256,
    
    PROP_CUST_DB = 512,
    
    PROP_INSTRUMENT_ID = 1024,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema", IncludeInSchema=false)]
public enum ItemsChoiceType {
    
    CO2,
    
    CO_Dil,
    
    CO_Dil_Exh,
    
    CO_Dil_Ring,
    
    CO_Norm,
    
    CO_Norm_Exh,
    
    CO_Norm_Mgkwh,
    
    Date,
    
    Efficiency,
    
    InstrumentId,
    
    Lambda,
    
    NO2_Dil,
    
    NO2_Norm,
    
    NO_Dil,
    
    NO_Norm,
    
    NOx_Dil,
    
    NOx_Norm,
    
    O2,
    
    O2Ref,
    
    O2_Diff_Ring,
    
    O2_Exh,
    
    O2_Ring,
    
    OilDeriv,
    
    P_Draft,
    
    P_Ring,
    
    Ph_Cond,
    
    Q_Flue,
    
    SO2_Dil,
    
    SO2_Norm,
    
    SootAvg,
    
    Soot_1,
    
    Soot_2,
    
    Soot_3,
    
    T_Air,
    
    T_Boiler,
    
    T_Dew,
    
    T_Flue,
    
    T_Ring,
    
    Time,
    
    Unknown,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema", IncludeInSchema=false)]
public enum ItemsChoiceType1 {
    
    CO_Dil,
    
    CO_Norm,
    
    Date,
    
    Duration,
    
    DustMass,
    
    Dust_Dil,
    
    Dust_Norm,
    
    InstrumentId,
    
    Load,
    
    Moisture,
    
    MoistureValues,
    
    O2,
    
    O2Ref,
    
    P_Draft,
    
    Q_Flue,
    
    Sleeve,
    
    SuctionVolume,
    
    T_Air,
    
    T_Boiler,
    
    T_Flue,
    
    Time,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema", IncludeInSchema=false)]
public enum ItemsChoiceType2 {
    
    Date,
    
    Duration,
    
    InstrumentId,
    
    Limit,
    
    Result,
    
    Time,
    
    Values,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:CYMEMEX-schema", IncludeInSchema=false)]
public enum ItemsChoiceType3 {
    
    Area,
    
    HeatFlow,
    
    HeatTransferRate,
    
    Length,
    
    TempAvg,
    
    Temp_1,
    
    Temp_2,
    
    Temp_3,
    
    Width,
}
