using System;
using System.IO;
using System.Threading.Tasks;
using HidSharp;

namespace Hid.Wpf.Hid
{
    /// <summary>
    /// An instrument found on USB. Its Name is the product name and the serial number; it stays
    /// null while the device does not tell them yet.
    /// </summary>
    public class AvailableDevice : global::Hid.Core.Interfaces.IAvailableDevice
    {
        /// <summary>
        /// How long a read waits for the device's reply.
        /// </summary>
        public const int ReadTimeout = 3000;

        private readonly HidDevice _device;
        private readonly string _serialNumber;

        public AvailableDevice(HidDevice device)
        {
            _device = device;
            try
            {
                _serialNumber = device.GetSerialNumber();
                Name = $"{device.GetProductName()} {_serialNumber}";
            }
            catch (IOException)
            {
            }
        }

        public string Name { get; set; }

        public void Connect(Action<global::Hid.Core.Interfaces.IConnectedDevice> onSuccess, Action<Exception> onError)
        {
            Task.Run(() =>
            {
                HidStream stream;
                try
                {
                    stream = _device.Open();
                }
                catch (Exception e)
                {
                    onError(e);
                    return;
                }
                stream.ReadTimeout = ReadTimeout;
                onSuccess(new ConnectedDevice(Name, _serialNumber, stream,
                    (short)_device.GetMaxOutputReportLength(), _device.GetMaxInputReportLength()));
            });
        }
    }
}
