/*
 * Implements IDataService with do-nothing members: InstrumentToPc always returns null, and each
 * method ignores its arguments, so nothing is stored or sent.
 */
using Hid.Core.Messages;
using Hid.Core.Types;
using LorveLia.Core.Interface;

namespace LorveLia.Core.Service
{
    public class DesignDataService : IDataService
    {
        public InstrumentToPcType InstrumentToPc => null;

        public void GetMemoryInfo(MemoryInfo memoryInfo, string serialNumber)
        {
        }

        public void GetTestInfo(MIN min)
        {
        }

        public void AddMeasurement(OnlineViewMessage measurement)
        {
        }

        public void CompleteData()
        {
        }
    }
}
