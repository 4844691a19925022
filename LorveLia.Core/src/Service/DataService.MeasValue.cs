using System;
using Hid.Core.Types;

namespace LorveLia.Core.Service
{
    public partial class DataService
    {
        /// <summary>
        /// The export value of a device value: rounded to its decimals, with its unit, and the
        /// error ERR_NOT_VALID where the value is marked invalid.
        /// </summary>
        private static MeasValueType NewMeasValue(MeasureValue measureValue)
        {
            var value = new MeasValueType
            {
                Value = (float)Math.Round(measureValue.Value, measureValue.Decimals),
                Unit = (UnitType)measureValue.UnitId
            };
            if (measureValue.IsInvalid)
            {
                value.Error = ErrorType.ERR_NOT_VALID;
                value.ErrorSpecified = true;
            }
            return value;
        }
    }
}
