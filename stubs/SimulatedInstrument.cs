// Stand-in for the USB flue-gas analyser (a device, not rebuilt here): the device side of the HID
// protocol, as the Stream that Hid.Wpf.Hid.ConnectedDevice talks to. It holds its model, MIN, a
// customer memory with a capacity and the measurements a test stores in it, and answers each
// output report with one input report.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hid.Core.Commands;
using Hid.Core.Helpers;
using Hid.Core.Helpers.Extensions;
using Hid.Core.Messages;
using Hid.Core.Types;

namespace LorveLia.Stubs
{
    public class SimulatedInstrument : Stream
    {
        public const int ReportLength = 65;
        private const int HeaderLength = 7;
        private const int DataLength = ReportLength - HeaderLength;

        private readonly BlockingCollection<byte[]> _replies = new BlockingCollection<byte[]>();
        private readonly Dictionary<string, byte[]> _customers = new Dictionary<string, byte[]>();
        private readonly List<byte[]> _measurements = new List<byte[]>();
        private byte[] _upload = new byte[0];
        private int _received;
        private int _cursor;
        private bool _unplugged;

        public SimulatedInstrument(DeviceTypes unitType, int customerCapacity, MIN min)
        {
            UnitType = unitType;
            CustomerCapacity = customerCapacity;
            Min = min;
        }

        public DeviceTypes UnitType { get; }
        public int CustomerCapacity { get; }
        public MIN Min { get; }

        /// <summary>
        /// The customer records, by AnlagenNr, as they were uploaded.
        /// </summary>
        public IReadOnlyDictionary<string, byte[]> Customers => _customers;

        /// <summary>
        /// A silent instrument reads the reports and answers none.
        /// </summary>
        public bool Silent { get; set; }

        public override bool CanTimeout => true;
        public override int ReadTimeout { get; set; } = 1000;

        /// <summary>
        /// The cable is pulled: every further read or write fails.
        /// </summary>
        public void Unplug()
        {
            _unplugged = true;
        }

        /// <summary>
        /// Stores a measurement in the layout that OnlineViewMessage parses.
        /// </summary>
        public void AddMeasurement(string customerId, DateTime time, Measurements program, Hid.Core.Types.FuelIdType fuel, params MeasureValue[] values)
        {
            var payload = new byte[OnlineViewMessage.HeaderLength + values.Length * OnlineViewMessage.ValueLength];
            ByteListExtensions.Latin1.GetBytes(customerId).CopyTo(payload, 0);
            Words(time.Year).Concat(new[] { (byte)time.Month, (byte)time.Day, (byte)time.Hour, (byte)time.Minute, (byte)time.Second, (byte)program, (byte)fuel, (byte)values.Length })
                .ToArray().CopyTo(payload, OnlineViewMessage.IdLength);
            for (var i = 0; i < values.Length; i++)
            {
                var raw = (int)Math.Round(values[i].Value * Math.Pow(10, values[i].Decimals));
                Words(values[i].MeasureId).Concat(new[] { values[i].UnitId, values[i].Decimals, (byte)(raw >> 24), (byte)(raw >> 16), (byte)(raw >> 8), (byte)raw })
                    .ToArray().CopyTo(payload, OnlineViewMessage.HeaderLength + i * OnlineViewMessage.ValueLength);
            }
            _measurements.Add(payload);
        }

        /// <summary>
        /// Takes one output report. Upload chunks are put together at send counter times the data
        /// length; once the declared length has arrived the command is carried out, and the reply
        /// chunk of the receive counter is sent back.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (_unplugged)
                throw new IOException("unplugged");
            var report = buffer.Skip(offset).Take(count).ToArray();
            int send = report[3], receive = report[4], chunk = report[6] * 2;
            if (send == 0)
            {
                _upload = new byte[report[5] * 2];
                _received = 0;
            }
            Array.Copy(report, HeaderLength, _upload, send * DataLength, chunk);
            _received += chunk;
            var reply = _received < _upload.Length ? new byte[0] : Answer(report.ReadUInt16(1), _upload);
            if (Silent)
                return;

            var part = reply.Skip(receive * DataLength).Take(DataLength).ToArray();
            var answer = new byte[ReportLength];
            Array.Copy(report, 1, answer, 1, 4);
            answer[5] = (byte)(reply.Length / 2);
            answer[6] = (byte)(part.Length / 2);
            part.CopyTo(answer, HeaderLength);
            _replies.Add(answer);
        }

        private byte[] Answer(int command, byte[] data)
        {
            switch (command)
            {
                case BaseDeviceCommand.CommandGetDeviceInfo:
                    return Words((int)UnitType);
                case BaseDeviceCommand.CommandGetMemoryInfo:
                    return Words((int)UnitType, CustomerCapacity, _customers.Count, _measurements.Count);
                case BaseDeviceCommand.CommandGetMIN:
                    return Words(Min.TestCenter, Min.Number, Min.LastCheckDate.Year)
                        .Concat(new[] { (byte)Min.LastCheckDate.Month, (byte)Min.LastCheckDate.Day }).ToArray();
                case BaseDeviceCommand.CommandSetCostumers:
                    var anlagenNr = data.ReadText(0, 32);
                    if (_customers.ContainsKey(anlagenNr) || _customers.Count < CustomerCapacity)
                        _customers[anlagenNr] = data;
                    break;
                case BaseDeviceCommand.CommandDeleteCustomer:
                    _customers.Clear();
                    _measurements.Clear();
                    break;
                case BaseDeviceCommand.CommandDeleteMeasurement:
                    _measurements.Clear();
                    break;
                case BaseDeviceCommand.CommandGetMeasurePart1:
                    // Status 0 asks for the first measurement, 1 for the next.
                    _cursor = data.ReadUInt16(0) == 0 ? 0 : _cursor + 1;
                    break;
                case BaseDeviceCommand.CommandGetMeasurePart2:
                    if (_cursor < _measurements.Count)
                        return _measurements[_cursor];
                    break;
            }
            return new byte[0];
        }

        private static byte[] Words(params int[] values)
        {
            return values.SelectMany(v => new[] { (byte)(v >> 8), (byte)v }).ToArray();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (_unplugged)
                throw new IOException("unplugged");
            if (!_replies.TryTake(out var report, ReadTimeout))
                throw new TimeoutException();
            Array.Copy(report, 0, buffer, offset, Math.Min(count, report.Length));
            return Math.Min(count, report.Length);
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
