using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Hid.Core.Helpers.Extensions
{
    /// <summary>
    /// Reads the fields of a reply payload. Numbers are sent high byte first; texts are Latin-1,
    /// padded with zero bytes.
    /// </summary>
    public static class ByteListExtensions
    {
        public static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        public static ushort ReadUInt16(this IList<byte> bytes, int offset)
        {
            return (ushort)((bytes[offset] << 8) | bytes[offset + 1]);
        }

        public static int ReadInt32(this IList<byte> bytes, int offset)
        {
            return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
        }

        public static string ReadText(this IList<byte> bytes, int offset, int length)
        {
            var text = bytes.Skip(offset).Take(length).TakeWhile(b => b != 0).ToArray();
            return Latin1.GetString(text);
        }
    }
}
