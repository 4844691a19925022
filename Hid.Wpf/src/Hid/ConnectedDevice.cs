using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using global::Hid.Core.Exceptions;
using global::Hid.Core.Interfaces;
using global::Hid.Core.Messages;

namespace Hid.Wpf.Hid
{
    /// <summary>
    /// An open instrument, talked to through a stream of HID reports (HidSharp's HidStream). The
    /// commands run one at a time in the order they were sent, on a worker thread, so that a
    /// command sent from inside a callback waits for the running one instead of blocking it. Each
    /// output report is answered by one input report. A reply report carries its total length at
    /// byte 5 and its chunk length at byte 6, both in 16-bit words, and its data from byte 7.
    /// </summary>
    public class ConnectedDevice : IConnectedDevice
    {
        private const int HeaderLength = 7;

        private readonly Stream _stream;
        private readonly short _outputReportLength;
        private readonly int _inputReportLength;
        private readonly object _queueLock = new object();
        private Task _queue = Task.FromResult(0);

        public ConnectedDevice(string name, string serialNumber, Stream stream, short outputReportLength, int inputReportLength)
        {
            Name = name;
            SerialNumber = serialNumber;
            _stream = stream;
            _outputReportLength = outputReportLength;
            _inputReportLength = inputReportLength;
            IsConnected = true;
        }

        public string Name { get; set; }
        public string SerialNumber { get; }
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Raised when the connection breaks by itself, not on Disconnect.
        /// </summary>
        public event EventHandler Disconnected;

        public void SendAndReceive(IDeviceCommand command, Action<IDeviceMessage> onSuccess, Action<Exception> onError)
        {
            lock (_queueLock)
                _queue = _queue.ContinueWith(_ => Run(command, onSuccess, onError), TaskScheduler.Default);
        }

        private void Run(IDeviceCommand command, Action<IDeviceMessage> onSuccess, Action<Exception> onError)
        {
            IDeviceMessage message;
            try
            {
                message = command.ProcessResponse(Exchange(command));
            }
            catch (TimeoutException e)
            {
                onError(new DeviceException("Das Messgerät antwortet nicht.", e));
                return;
            }
            catch (IOException e)
            {
                Disconnect();
                Disconnected?.Invoke(this, EventArgs.Empty);
                onError(new DeviceException("Die Verbindung zum Messgerät ist unterbrochen.", e));
                return;
            }
            catch (Exception e)
            {
                onError(e);
                return;
            }
            onSuccess(message);
        }

        /// <summary>
        /// Uploads the command's chunks while LeftLength is above 0; the report that answers the
        /// last one starts the reply, and further reports are asked for until the declared length
        /// has arrived.
        /// </summary>
        private DeviceResponse Exchange(IDeviceCommand command)
        {
            var report = Send(command);
            while (command.LeftLength > 0)
                report = Send(command);

            var response = new DeviceResponse { LengthTotal = report[5] * 2 };
            Append(response, report);
            while (response.Payload.Count < response.LengthTotal)
                Append(response, Send(command));
            return response;
        }

        private byte[] Send(IDeviceCommand command)
        {
            _stream.Write(command.GetBytes(command.CommandId, _outputReportLength), 0, _outputReportLength);
            var report = new byte[_inputReportLength];
            if (_stream.Read(report, 0, report.Length) == 0)
                throw new IOException("Das Messgerät hat die Verbindung beendet.");
            command.Next();
            return report;
        }

        private static void Append(DeviceResponse response, byte[] report)
        {
            var length = Math.Min(report[6] * 2, response.LengthTotal - response.Payload.Count);
            response.Payload.AddRange(report.Skip(HeaderLength).Take(length));
        }

        public void Disconnect()
        {
            IsConnected = false;
            _stream.Dispose();
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
