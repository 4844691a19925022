namespace LorveLia.Core.Interface
{
    /// <summary>
    /// Writes the document of a command-line type ("-s" the result, "-r" the export) to a file.
    /// </summary>
    public interface IXmlEncoderService
    {
        TransmissionResultType Result { get; set; }
        InstrumentToPcType InstrumentToPc { get; set; }
        bool Success { get; }
        void Encode(string type, string filename);
    }
}
