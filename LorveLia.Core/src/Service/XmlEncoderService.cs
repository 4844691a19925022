/*
 * Serializes one of four objects, picked by a mode string, to a file and reports the outcome in
 * Success. The object is serialized to an in-memory string, reparsed as an XmlDocument and saved
 * to the path. A null object for the chosen mode, an unknown mode or an exception sets Success to
 * false. A null file name returns without changing Success.
 */
using LorveLia.Core.Interface;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace LorveLia.Core.Service
{
	public class XmlEncoderService : IXmlEncoderService
	{
		#region Properties
		public InstrumentInfoType InstrumentInfo { get; set; }
		public TransmissionResultType Result { get; set; }
		public InstrumentToPcType InstrumentToPc { get; set; }
		public SingleResultType SingleResult { get; set; }
		public bool Success { get; private set; }
		#endregion
		public XmlEncoderService() {}

		public void Encode(string type, string filename)
		{
			if (filename != null)
			{
				var writer = new StringWriter();

				using (var xmlWriter = XmlWriter.Create(writer))
				{
					try
					{
						string encoded = null;
						// Case-insensitive: "-I" writes InstrumentInfo, "-R" InstrumentToPc, "-S"
						// Result and "-O" SingleResult.
						switch (type.ToUpper())
						{
							case "-I":
								if (InstrumentInfo == null)
									break;

								var xmlInfo = new XmlSerializer(typeof(InstrumentInfoType));
								xmlInfo.Serialize(xmlWriter, InstrumentInfo);

								encoded = writer.ToString();

								break;
							case "-R":

								if (InstrumentToPc == null)
									break;

								var xmlRes = new XmlSerializer(typeof(InstrumentToPcType));
								xmlRes.Serialize(xmlWriter, InstrumentToPc);

								encoded = writer.ToString();

								break;
							case "-S":

								if (Result == null)
									break;

								var xmlSum = new XmlSerializer(typeof(TransmissionResultType));
								xmlSum.Serialize(xmlWriter, Result);

								encoded = writer.ToString();

								break;
							case "-O":
								if (SingleResult != null)
								{
									var xmlSo = new XmlSerializer(typeof(SingleResultType));
									xmlSo.Serialize(xmlWriter, SingleResult);

									encoded = writer.ToString();
								}

								break;
							default:
								break;
						}

						// Null here means the mode's object was missing or the mode unknown, so no
						// file is written.
						if (encoded != null)
						{
							var doc = new XmlDocument();
							doc.LoadXml(encoded);
							// XmlDocument.Save replaces any existing file at that path.
							doc.Save(filename);
							Success = true;
						}
						else
						{
							Success = false;
						}
						return;

					}
					catch (Exception e)
					{
						// Exceptions are swallowed; the file counts as not written.
						Console.Write("Invalid data: " + e);
						Success = false;
					}
				}
			}
		}
	}
}
