using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using HidSharp;

namespace Hid.Wpf.Hid
{
    /// <summary>
    /// Lists the instruments among the HID devices: those whose manufacturer name is the
    /// instruments' maker's. A device whose name cannot be read is no instrument.
    /// </summary>
    public class DeviceFinder : global::Hid.Core.Interfaces.IDeviceFinder
    {
        public const string Manufacturer = "SELROVIA GmbH";

        public void Find(Action<IList<global::Hid.Core.Interfaces.IAvailableDevice>> onSuccess, Action<Exception> onError)
        {
            Task.Run(() =>
            {
                IList<global::Hid.Core.Interfaces.IAvailableDevice> devices;
                try
                {
                    devices = DeviceList.Local.GetHidDevices().Where(IsInstrument)
                        .Select(d => (global::Hid.Core.Interfaces.IAvailableDevice)new AvailableDevice(d)).ToList();
                }
                catch (Exception e)
                {
                    onError(e);
                    return;
                }
                onSuccess(devices);
            });
        }

        private static bool IsInstrument(HidDevice device)
        {
            try
            {
                return device.GetManufacturer() == Manufacturer;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
