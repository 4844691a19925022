namespace LorveLia.Core.Interface
{
    /// <summary>
    /// Reads the file of a command-line type ("-s" a request, "-r" a transmission info) into its
    /// property; a file that does not exist or does not parse leaves it null.
    /// </summary>
    public interface IXmlDecoderService
    {
        PcToInstrumentType PcToInstrument { get; }
        TransmissionInfoType TransmissionInfo { get; }
        void Decode(string type, string filename);
    }
}
