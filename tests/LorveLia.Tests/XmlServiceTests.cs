/*
 * Tests the XML decoder and encoder services against temporary files. The decoder reads a request
 * and a transmission info by mode flag and leaves its results null when a file is absent. The
 * encoder writes a result and an export, which are read back through XmlSerializer and the
 * decoder, and it reports each outcome through Success. TempFile supplies every path, and the
 * read-back values are compared field by field.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using LorveLia.Core;
using LorveLia.Core.Service;
using Xunit;

namespace LorveLia.Tests
{
    public class XmlServiceTests
    {
        /// <summary>
        /// Returns a fresh random .xml path in the temp folder; the file is created only when text
        /// is given, so TempFile() yields a path to a file that does not exist.
        /// </summary>
        internal static string TempFile(string text = null)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            if (text != null)
                File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void Decode_ReadsRequestAndTransmissionInfoAndLeavesNullForAMissingFile()
        {
            var request = TempFile(@"<?xml version=""1.0"" encoding=""utf-8""?>
<PcToInstrument xmlns=""urn:ZIV-schema"" TransmissionId=""T-17"">
  <Control><DeleteMeasurements>true</DeleteMeasurements></Control>
  <Customer CustomerId=""K1"">
    <Address><Name>Meier</Name><City>Berlin</City></Address>
    <Fireplace FireplaceNumber=""1"" />
    <Fireplace FireplaceNumber=""2""><Address><Name>Ferienhaus</Name></Address></Fireplace>
  </Customer>
  <Customer CustomerId=""K2"" />
</PcToInstrument>");
            var info = TempFile(@"<TransmissionInfo xmlns=""urn:ZIV-schema"" TransmissionId=""T-18"" />");
            var decoder = new XmlDecoderService();

            decoder.Decode("-s", request);
            decoder.Decode("-R", info);

            var pcToInstrument = decoder.PcToInstrument;
            Assert.Equal("T-17", pcToInstrument.TransmissionId);
            // DeleteMeasurements is present in the XML, so its Specified flag is set, while the
            // absent DeleteCustomers leaves its flag false.
            Assert.True(pcToInstrument.Control.DeleteMeasurementsSpecified && pcToInstrument.Control.DeleteMeasurements);
            Assert.False(pcToInstrument.Control.DeleteCustomersSpecified);
            // An empty Customer element still yields an entry, so K2 appears next to K1.
            Assert.Equal(new[] { "K1", "K2" }, new[] { pcToInstrument.Customer[0].CustomerId, pcToInstrument.Customer[1].CustomerId });
            Assert.Equal("Berlin", pcToInstrument.Customer[0].Address.City);
            // The second fireplace carries its own Address, separate from the customer's.
            Assert.Equal("Ferienhaus", pcToInstrument.Customer[0].Fireplace[1].Address.Name);
            Assert.Equal("T-18", decoder.TransmissionInfo.TransmissionId);

            // Both paths come from TempFile() without text, so the files do not exist, and
            // decoding leaves both properties null instead of throwing.
            var missing = new XmlDecoderService();
            missing.Decode("-s", TempFile());
            missing.Decode("-r", TempFile());
            Assert.Null(missing.PcToInstrument);
            Assert.Null(missing.TransmissionInfo);
        }

        [Fact]
        public void Encode_WritesResultAndExportThatReadBack_AndFailsForAnUnknownType()
        {
            var encoder = new XmlEncoderService
            {
                Result = new TransmissionResultType { TransmissionId = "T-17", TransmissionState = TransmissionStateType.STATE_OK, Version = VersionType.Item100 },
                InstrumentToPc = new InstrumentToPcType
                {
                    TransmissionId = "T-18",
                    Instrument = new InstrumentType { SerialNumber = "SN1", NumMeasurements = "1" },
                    Customer = new List<CustomerType> { new CustomerType { CustomerId = "K1", Fireplace = { new FireplaceType { FireplaceNumber = "2" } } } }
                }
            };
            var resultFile = TempFile();
            var exportFile = TempFile();

            // Mode "-s" writes Result and "-r" writes InstrumentToPc; Success reports the outcome
            // of each call.
            encoder.Encode("-s", resultFile);
            Assert.True(encoder.Success);
            encoder.Encode("-r", exportFile);
            Assert.True(encoder.Success);

            using (var reader = new StreamReader(resultFile))
            {
                var result = (TransmissionResultType)new XmlSerializer(typeof(TransmissionResultType)).Deserialize(reader);
                Assert.Equal("T-17", result.TransmissionId);
                Assert.Equal(TransmissionStateType.STATE_OK, result.TransmissionState);
            }
            var decoder = new XmlDecoderService();
            // The export is read back through the decoder's import mode rather than through a raw
            // serializer.
            decoder.Decode("import", exportFile);
            Assert.Equal("SN1", decoder.InstrumentToPc.Instrument.SerialNumber);
            Assert.Equal("2", decoder.InstrumentToPc.Customer[0].Fireplace[0].FireplaceNumber);

            // An unrecognised mode makes Success false.
            encoder.Encode("-x", TempFile());
            Assert.False(encoder.Success);
        }

        [Fact]
        public void Encode_AFileThatCannotBeWrittenAfterASuccessIsAFailure()
        {
            var encoder = new XmlEncoderService { Result = new TransmissionResultType { TransmissionId = "T-17" } };
            encoder.Encode("-s", TempFile());
            Assert.True(encoder.Success);

            // The parent folders of this path do not exist, so the write fails, and Success turns
            // false even though the previous call set it true.
            encoder.Encode("-s", Path.Combine(TempFile(), "missing", "Result.xml"));

            Assert.False(encoder.Success);
        }
    }
}
