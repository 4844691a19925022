/*
 * Drives a ConnectedDevice over a SimulatedInstrument, which plays the device side of the HID
 * report protocol. The tests write and delete customers, read memory info, device info, the MIN
 * and stored measurements in queue order, and check that a silent or unplugged instrument ends in
 * the error callback. A last test runs DeviceFinder on a machine with no instrument attached. Send
 * wraps the callback-based SendAndReceive into a blocking call that the tests share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Hid.Core.Commands;
using Hid.Core.Exceptions;
using Hid.Core.Helpers;
using Hid.Core.Interfaces;
using Hid.Core.Messages;
using Hid.Core.Types;
using Hid.Wpf.Hid;
using LorveLia.Stubs;
using Xunit;

namespace LorveLia.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// Every simulated instrument in these tests uses this MIN, so the formatted id is always
        /// 0012-0345-SN1.
        /// </summary>
        private static readonly MIN Min = new MIN { TestCenter = 12, Number = 345, LastCheckDate = new DateTime(2026, 5, 4) };

        internal static ConnectedDevice Connect(SimulatedInstrument instrument)
        {
            // Input and output reports are both 65 bytes, matching the simulator's report length.
            // "SN1" becomes the device serial number.
            return new ConnectedDevice("Sim SN1", "SN1", instrument, SimulatedInstrument.ReportLength, SimulatedInstrument.ReportLength);
        }

        /// <summary>
        /// The message callback completes the task and the error callback faults it. The test fails
        /// if neither happens within 10 seconds. Reading Result on a faulted task throws an
        /// AggregateException, which the failure test relies on.
        /// </summary>
        internal static IDeviceMessage Send(IConnectedDevice device, IDeviceCommand command)
        {
            var reply = new TaskCompletionSource<IDeviceMessage>();
            device.SendAndReceive(command, m => reply.SetResult(m), e => reply.SetException(e));
            Assert.True(reply.Task.Wait(TimeSpan.FromSeconds(10)));
            return reply.Task.Result;
        }

        /// <summary>
        /// The measure id is the name's position in MeasureNames.
        /// </summary>
        internal static MeasureValue Value(string name, UnitType unit, byte decimals, float value)
        {
            return new MeasureValue((short)Array.IndexOf(OnlineViewMessage.MeasureNames, name), (byte)unit, decimals, value);
        }

        [Fact]
        public void WritingCustomers_FillsTheMemoryAndDeletingEmptiesIt()
        {
            var instrument = new SimulatedInstrument(DeviceTypes.DELTA65, 50, Min);
            var device = Connect(instrument);
            var first = new WriteCustomer("K1@1") { Freetext1 = "Meier", Freetext3 = "12345 Berlin" };

            // The simulator answers a customer upload with an empty payload, so no message comes
            // back.
            Assert.Null(Send(device, new SetCustomerCommand(first)));
            Send(device, new SetCustomerCommand(new WriteCustomer("K2@1")));
            var memory = ((MemoryInfoMessage)Send(device, new GetMemoryInfoCommand())).MemoryInfo;

            // The simulator keys customers by AnlagenNr, so two distinct ids count as two.
            Assert.Equal(2, memory.Customers);
            Assert.Equal(50, memory.TotalCustomers);
            Assert.Equal(DeviceTypes.DELTA65, memory.UnitType);
            // The stored record equals WriteCustomer's bytes exactly, which shows that the chunks
            // were put back together in order.
            Assert.Equal((byte[])first, instrument.Customers["K1@1"]);

            // In the simulator, deleting customers also clears the measurements.
            Send(device, new DelCustomerCommand());
            Assert.Equal(0, ((MemoryInfoMessage)Send(device, new GetMemoryInfoCommand())).MemoryInfo.Customers);
        }

        [Fact]
        public void ReadingTheInstrument_GivesMemoryMinAndEveryMeasurementInOrder()
        {
            var instrument = new SimulatedInstrument(DeviceTypes.DELTA65, 50, Min);
            // One value per known name, each equal to its own index, in ppm with no decimals.
            var all = OnlineViewMessage.MeasureNames.Select((n, i) => Value(n, UnitType.UNIT_PPM, 0, i)).ToArray();
            instrument.AddMeasurement("K1@2", new DateTime(2026, 12, 1, 10, 0, 0), Measurements.Normal, Hid.Core.Types.FuelIdType.FUEL_LIGHT_OIL, all);
            // With one and two decimals the simulator stores raw values 209 and −12.
            instrument.AddMeasurement("K2", new DateTime(2026, 12, 2, 11, 0, 0), Measurements.CO_Ambient, Hid.Core.Types.FuelIdType.FUEL_NAT_GAS,
                Value("O2", UnitType.UNIT_VOL_PERCENT, 1, 20.9f), Value("Draft", UnitType.UNIT_HPA, 2, -0.12f));
            var device = Connect(instrument);

            // A command sent from inside a callback runs after the ones already waiting.
            var order = new List<IDeviceMessage>();
            // queued holds the first callback until GetInfoCommand has been queued, so the GetMIN
            // sent from inside that callback comes after it. done signals that the MIN callback
            // has run.
            var queued = new ManualResetEventSlim();
            var done = new ManualResetEventSlim();
            device.SendAndReceive(new GetMemoryInfoCommand(), m =>
            {
                queued.Wait();
                order.Add(m);
                device.SendAndReceive(new GetMINCommand(), min => { order.Add(min); done.Set(); }, e => { });
            }, e => { });
            device.SendAndReceive(new GetInfoCommand(), m => order.Add(m), e => { });
            queued.Set();
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));

            // The indices confirm the order: memory info first, then device info, then the MIN.
            Assert.Equal(2, ((MemoryInfoMessage)order[0]).MemoryInfo.Measurements);
            Assert.Equal((int)DeviceTypes.DELTA65, ((InfoMessage)order[1]).DeviceInfo.UnitType);
            Assert.Equal("0012-0345-SN1", ((MINMessage)order[2]).MIN.ToString(device.SerialNumber));
            Assert.Equal(new DateTime(2026, 5, 4), ((MINMessage)order[2]).MIN.LastCheckDate);

            var measurements = new List<OnlineViewMessage>();
            // Each measurement takes Part1 and then Part2. Part1 with status 0 or 1 sets the
            // simulator's cursor, and Part2 returns the record at that cursor.
            for (short status = 0; status < 2; status++)
            {
                Assert.IsType<MeasurePart1Message>(Send(device, new GetMeasurePart1Command(status)));
                measurements.Add((OnlineViewMessage)Send(device, new GetMeasurePart2Command()));
            }

            Assert.Equal(new[] { "K1", "K2" }, measurements.Select(m => m.CustomerId));
            // "K1@2" gives fireplace 2, and "K2", which has no @, gives fireplace 1.
            Assert.Equal(new[] { "2", "1" }, measurements.Select(m => m.FireplaceNumber));
            Assert.Equal(OnlineViewMessage.MeasureNames.Length, measurements[0].MeasureValues.Count);
            // SO2_NORM sits at index 23 in MeasureNames, so by construction its value is 23.
            Assert.Equal(23f, measurements[0].MeasureValues["SO2_NORM"].Value);
            Assert.Equal(Measurements.CO_Ambient, measurements[1].Status.Program);
            // The raw value −12 with 2 decimals reads back as −0.12, so the sign of the 32-bit raw
            // value is kept.
            Assert.Equal(-0.12f, measurements[1].MeasureValues["Draft"].Value);
            Assert.Equal((byte)UnitType.UNIT_HPA, measurements[1].MeasureValues["Draft"].UnitId);
            Assert.Equal(Hid.Core.Types.FuelIdType.FUEL_NAT_GAS, measurements[1].Fuel.FuelId);
        }

        [Fact]
        public void SilentOrUnpluggedInstrument_EndsInOnError()
        {
            // The silent instrument never answers. With ReadTimeout set to 100 ms, the read times
            // out quickly and the device reports a DeviceException through the error callback.
            var silent = new SimulatedInstrument(DeviceTypes.DELTA65, 50, Min) { Silent = true, ReadTimeout = 100 };
            var error = Assert.Throws<AggregateException>(() => Send(Connect(silent), new GetInfoCommand()));
            Assert.IsType<DeviceException>(error.InnerException);

            var unplugged = new SimulatedInstrument(DeviceTypes.DELTA65, 50, Min);
            var device = Connect(unplugged);
            var disconnected = false;
            device.Disconnected += (s, e) => disconnected = true;
            // Unplugging after connecting makes the first write throw an IOException.
            unplugged.Unplug();

            error = Assert.Throws<AggregateException>(() => Send(device, new GetInfoCommand()));
            Assert.IsType<DeviceException>(error.InnerException);
            // The failed I/O raises Disconnected and leaves the device marked as not connected.
            Assert.True(disconnected);
            Assert.False(device.IsConnected);
        }

        [Fact]
        public void DeviceFinder_FindsNoInstrumentOnThisMachine()
        {
            // Finding devices can take a while, so the test allows 30 seconds.
            var found = new TaskCompletionSource<IList<IAvailableDevice>>();
            new DeviceFinder().Find(d => found.SetResult(d), e => found.SetException(e));

            Assert.True(found.Task.Wait(TimeSpan.FromSeconds(30)));
            // With no instrument attached the result is an empty list, not an error.
            Assert.Empty(found.Task.Result);
        }
    }
}
