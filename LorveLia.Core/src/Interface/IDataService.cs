using Hid.Core.Messages;
using Hid.Core.Types;

namespace LorveLia.Core.Interface
{
    /// <summary>
    /// Builds the InstrumentToPc export from what the instrument answers.
    /// </summary>
    public interface IDataService
    {
        InstrumentToPcType InstrumentToPc { get; }
        void GetMemoryInfo(MemoryInfo memoryInfo, string serialNumber);
        void GetTestInfo(MIN min);
        void AddMeasurement(OnlineViewMessage measurement);
        void CompleteData();
    }
}
