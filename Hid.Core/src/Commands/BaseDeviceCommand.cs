using System;
using System.Linq;
using Hid.Core.Interfaces;
using Hid.Core.Helpers;
using Hid.Core.Messages;

namespace Hid.Core.Commands
{
    /// <summary>
    /// Builds the fixed-size output report. Byte 0 is the report id, bytes 1-2 the command id (high
    /// byte first), byte 3 the send counter, byte 4 the receive counter, byte 5 the total payload
    /// length, byte 6 this chunk's length, and data starts at byte 7. Both lengths are counted in
    /// 16-bit words.
    /// </summary>
    public abstract class BaseDeviceCommand : IDeviceCommand
    {
        const byte ReportId = 0x00;
        private short _outputDataLength;

        public const int CommandGetMIN = 0x99;                 // Get die Geræteparameter
        public const int CommandGetMeasureCount = 0xFF;        // Get die Anzahl der Messungen & Kunden
        public const int CommandGetDeviceInfo = 0x0100;        // Get die Geræteparameter
        public const int CommandGetMemoryInfo = 0x0101;        // Get Speicher und Ringpuffer Informationen
        public const int CommandDeleteMeasurement = 0x0102;    // Loesche alle Messungen im Messspeicher
        public const int CommandDeleteCustomer = 0x114;        // Loesche alle Kunden und fest zugeordnete Messungen
        public const int CommandGetMeas = 0x0107;              // Get alle Messdaten
        public const int CommandSetCostumers = 0x0111;         // Sende Kunden Daten als Liste an IVD-Device
        public const int CommandGetMeasurePart1 = 0x0112;      // Get alle Messdaten server part3 Online-View
        public const int CommandGetMeasurePart2 = 0x0113;
        public const int CommandGetFourPaList = 0x0253;        // Get der 4pa Messliste
        public const int CommandDeleteFourPa = 0x0254;         // Loesche die 4pa Messung
        public const int CommandGetFourPaDesc = 0x0255;        // Get die 4pa Messung Beschreibung
        public const int CommandGetFourPaGraph = 0x0256;       // Get die 4pa Messung Grafik

        public const int CommandGetCustomerPart1 = 0x025A;     // Get all devices customer data part1
        public const int CommandGetCustomerPart2 = 0x025B;     // Get all devices customer data part2

        public const int CommandGetContent = 0x400;            // Programm Meﬂbox lesen
        public const int CommandSetContent = 0x401;            // Programm Meﬂbox setzen

        private const int IndexReportId = 0;
        private const int IndexCommand = 1;
        private const int IndexSend = 3;
        private const int IndexReceive = 4;
        private const int DataLengthTotal = 5;
        private const int DataLength = 6;
        private const int Data = 7;
        private const int CommandHeaderLength = 7;

        /// <summary>
        /// A value of -1 means not in use. Such a counter is written to the frame as 0, and Next()
        /// leaves it unchanged.
        /// </summary>
        public int SendToDevice { get; protected set; }
        public int ReceiveFromDevice { get; protected set; }
        public byte LengthTotal { get; protected set; }
        public byte Length { get; protected set; }
        public int LeftLength {get; protected set;}

        public ushort CommandId { get; private set; }

        protected BaseDeviceCommand(ushort commandId)
        {
            CommandId = commandId;

            SendToDevice = -1;
            ReceiveFromDevice = -1;
            LeftLength = -1;
        }

        /// <summary>
        /// The commandId argument is not read; the frame uses the CommandId property.
        /// </summary>
        public byte[] GetBytes(int commandId, short outputBufferLength)
        {
            var payloadBytes = GetPayloadBytes();
            // Usable data bytes per report. For example, a 64-byte report leaves 57 bytes.
            _outputDataLength = (short) (outputBufferLength - CommandHeaderLength);
            
            var output = new byte[outputBufferLength];
            output[IndexReportId] = ReportId;
            output[IndexCommand] = (byte)((CommandId & 0xFF00) >> 8);
            output[IndexCommand + 1] = (byte)(CommandId & 0xFF);
            output[IndexSend] = (SendToDevice != -1 ? (byte)SendToDevice : (byte)0x00);
            output[IndexReceive] = (ReceiveFromDevice != -1 ? (byte) ReceiveFromDevice : (byte) 0x00);

            var isLeftMorethanMaxData = LeftLength - _outputDataLength;

            // Byte count halved. For example, a 4-byte payload gives 2.
            output[DataLengthTotal] = (byte)(payloadBytes?.Length >> 1);
            output[DataLength] = isLeftMorethanMaxData > 0
                ? (byte) (_outputDataLength >> 1)
                : (byte) (Math.Round(LeftLength/2.0));
            
            // The chunk number comes from whichever counter is active, send taking priority. The
            // data offset is chunk number times the usable data length.
            var seqNum = SendToDevice != -1 ? SendToDevice : ReceiveFromDevice;
           
            if (payloadBytes != null)
            {
                //if we have nothing, start over
                if (seqNum == -1)
                    seqNum = 0;

                //how many bytes we have left
                var left = payloadBytes.Length;

                //if total data is more than our output buffer, recalculate number of bytes left 
                if (payloadBytes.Length > _outputDataLength)
                    left = payloadBytes.Length - seqNum * _outputDataLength;


                //max available length
                var itemLength = output.Length - CommandHeaderLength;
                //may be we have less Bytes then maximum available storage, use left count
                var length = (left < itemLength) ? left : itemLength;

                // This overwrites the DataLength value set above whenever a payload exists.
                output[DataLength] = (byte) (length >> 1);
                //if all bytes fit in our buffer, start from the beginning
                if (payloadBytes.Length <= length)
                    seqNum = 0;
                // Copies the current chunk into the report. For example, with 57 usable bytes,
                // chunk 1 starts at payload offset 57.
                Array.Copy(payloadBytes, seqNum * _outputDataLength, output, Data, length);
            }

            return output;
        }

        protected abstract byte[] GetPayloadBytes();

        /// <summary>
        /// Call after each report to move to the next chunk. Both counters step by one, and
        /// LeftLength shrinks by one report's worth of data.
        /// </summary>
        public void Next()
        {
            if (SendToDevice != -1)
                SendToDevice++;
            if (ReceiveFromDevice != -1)
                ReceiveFromDevice++;
            if (LeftLength != -1)
                LeftLength -= _outputDataLength;
        }

        public virtual IDeviceMessage ProcessResponse(DeviceResponse response)
        {
            return null;
        }

        public override string ToString()
        {
            return string.Format("{0}({1})", GetType().Name, CommandId);
        }
    }
}
