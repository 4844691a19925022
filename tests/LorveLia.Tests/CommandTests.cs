/*
 * Checks three things. SetCustomerCommand must cut a customer record into 65-byte HID output
 * reports with the right counters. WriteCustomer must produce its fixed Latin-1 record.
 * ProcessResponse must return nothing until the declared payload length has arrived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hid.Core.Commands;
using Hid.Core.Messages;
using Hid.Core.Types;
using Xunit;

namespace LorveLia.Tests
{
    public class CommandTests
    {
        private const short ReportLength = 65;

        [Fact]
        public void SetCustomerCommand_UploadsTheRecordInChunksWithCountersAndOffsets()
        {
            var customer = new WriteCustomer("K1@2") { Freetext1 = "Müller", Freetext3 = "12345 Berlin" };
            var record = (byte[])customer;
            var command = new SetCustomerCommand(customer);

            var reports = new List<byte[]>();
            // Each GetBytes call builds the report for the current chunk, and Next moves on. The
            // do-while loop always sends at least one report and stops once LeftLength reaches 0.
            do
            {
                reports.Add(command.GetBytes(0, ReportLength));
                command.Next();
            } while (command.LeftLength > 0);

            // The 224-byte record at 58 data bytes per report (65 minus the 7 header bytes) splits
            // into 58, 58, 58 and 50 bytes, which makes four reports.
            Assert.Equal(4, reports.Count);
            for (var i = 0; i < reports.Count; i++)
            {
                var report = reports[i];
                Assert.Equal(ReportLength, report.Length);
                // Byte 0 is the report id and bytes 1–2 hold the command 0x0111. Byte 3 is the
                // send counter, equal to the chunk index. Byte 4 is the receive counter, and byte
                // 5 is the whole length in 16-bit words: 224 / 2 = 112.
                Assert.Equal(new byte[] { 0x00, 0x01, 0x11, (byte)i, 0, 112 }, report.Take(6).ToArray());
                // The last chunk is 224 − 3 × 58 = 50 bytes. Byte 6 gives the chunk length in
                // words, so 29 for the first three reports and 25 for the last.
                var chunk = i < 3 ? 58 : 224 - 3 * 58;
                Assert.Equal(chunk / 2, report[6]);
                Assert.Equal(record.Skip(i * 58).Take(chunk), report.Skip(7).Take(chunk));
            }
        }

        [Fact]
        public void WriteCustomer_BytesAreFixedLatin1FieldsAndAnEmptyAnlagenNrIsRefused()
        {
            var bytes = (byte[])new WriteCustomer("K1@2") { Freetext1 = "Müller", Freetext2 = new string('x', 70) };

            Assert.Equal(224, bytes.Length);
            // The AnlagenNr starts at offset 0 and is zero-padded; the simulator reads it back
            // from the first 32 bytes.
            Assert.Equal(new byte[] { (byte)'K', (byte)'1', (byte)'@', (byte)'2', 0 }, bytes.Take(5).ToArray());
            // Freetext1 starts at offset 32, and ü becomes the single Latin-1 byte 0xFC.
            Assert.Equal(new byte[] { (byte)'M', 0xFC, (byte)'l' }, bytes.Skip(32).Take(3).ToArray());
            // The 70-character Freetext2 is cut to 63 characters in its 64-byte field at offset
            // 96.
            Assert.Equal(63, bytes.Skip(96).Take(64).Count(b => b == (byte)'x'));
            // Freetext3 is unset here, so every byte from 160 up to 224 stays zero.
            Assert.All(bytes.Skip(160), b => Assert.Equal(0, b));

            // The empty AnlagenNr is accepted by the constructor. The refusal comes only when
            // GetBytes builds a report.
            var empty = new SetCustomerCommand(new WriteCustomer(""));
            Assert.Throws<ArgumentOutOfRangeException>(() => empty.GetBytes(0, ReportLength));
        }

        [Fact]
        public void ProcessResponse_GivesNullWhileThePayloadIsShort()
        {
            // The response declares 8 bytes in total but holds only 4 so far.
            var response = new DeviceResponse { LengthTotal = 8 };
            response.Payload.AddRange(new byte[] { 0, 1, 0, 2 });

            // Both commands return null until Payload reaches LengthTotal. The next four bytes
            // complete it, and then a message is built.
            Assert.Null(new GetMemoryInfoCommand().ProcessResponse(response));
            Assert.Null(new GetMeasurePart2Command().ProcessResponse(response));

            response.Payload.AddRange(new byte[] { 0, 3, 0, 4 });
            Assert.IsType<MemoryInfoMessage>(new GetMemoryInfoCommand().ProcessResponse(response));
        }
    }
}
