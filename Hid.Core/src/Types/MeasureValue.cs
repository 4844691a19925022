namespace Hid.Core.Types
{
    /// <summary>
    /// One value of a stored measurement: its id, unit (a UnitType), decimals and value.
    /// </summary>
    public class MeasureValue : IContent
    {
        public MeasureValue(short measureId, byte unitId, byte decimals, float value)
        {
            MeasureId = measureId;
            UnitId = unitId;
            Decimals = decimals;
            Value = value;
        }

        public short MeasureId { get; set; }
        public byte UnitId { get; }
        public byte Decimals { get; }
        public float Value { get; private set; }
        public bool IsInvalid { get; set; }

        /// <summary>
        /// A value that stands for a yes or no, such as the oil derivative: any value but 0 is yes.
        /// </summary>
        public bool ValueAsBool => Value != 0;

        public void UpdateValue(float value)
        {
            Value = value;
        }
    }
}
