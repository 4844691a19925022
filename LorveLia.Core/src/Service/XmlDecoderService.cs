/*
 * Deserializes an XML file into one of four result objects, chosen by a mode string compared
 * case-insensitively. Each mode clears its own property before reading, so a failed read leaves
 * that property null while the others keep earlier values. Exceptions are written to the console
 * and not rethrown. A null file name, a missing file or an unknown mode changes nothing.
 */
using LorveLia.Core.Interface;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace LorveLia.Core.Service
{
	public class XmlDecoderService : IXmlDecoderService
	{
		#region Properties
		public TransmissionInfoType TransmissionInfo { get; private set; }
		public PcToInstrumentType PcToInstrument { get; private set; }
		public SingleStartType SingleStart { get; private set; }
		public InstrumentToPcType InstrumentToPc { get; private set; }
		#endregion


		public XmlDecoderService() { }

		/// <summary>
		/// Tries to read given file to the associated object. If the given file is null, do nothing
		/// </summary>
		/// <param name="filename">Path to the file</param>
		public void Decode(string type, string filename)
		{
			if (filename != null)
			{
				if (File.Exists(filename))
				{
					using (var reader = new StreamReader(filename, Encoding.Default))
					{
						try
						{
							XmlSerializer xml;
							// "-r" and "-R" both select TransmissionInfoType; a null mode throws
							// inside the try and is only logged.
							switch (type.ToUpper())
							{
								case "-S":
									PcToInstrument = null;
									xml = new XmlSerializer(typeof(PcToInstrumentType));
									PcToInstrument = (PcToInstrumentType)xml.Deserialize(reader);
									break;
								case "-R":
									TransmissionInfo = null;
									xml = new XmlSerializer(typeof(TransmissionInfoType));
									TransmissionInfo = (TransmissionInfoType)xml.Deserialize(reader);
									break;
								case "-O":
									SingleStart = null;
									xml = new XmlSerializer(typeof(SingleStartType));
									SingleStart = (SingleStartType)xml.Deserialize(reader);
									break;
								case "IMPORT":
									InstrumentToPc = null;
									xml = new XmlSerializer(typeof(InstrumentToPcType));
									InstrumentToPc = (InstrumentToPcType)xml.Deserialize(reader);
									break;
								default:
									break;
							}
							return;
						}
						catch (Exception e)
						{
							Console.Write("Invalid data: " + e);
						}
					}
				}
			}
		}
	}
}
