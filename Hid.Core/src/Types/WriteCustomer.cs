using System;
using System.Runtime.InteropServices;
using Hid.Core.Helpers.Extensions;

namespace Hid.Core.Types
{
    /// <summary>
    /// One customer record as SetCustomerCommand uploads it: the AnlagenNr ("customer@fireplace")
    /// in 32 bytes, then Freetext1 to Freetext3 (name, street, postcode and city) in 64 bytes
    /// each, 224 bytes in all. Each text is Latin-1, cut to leave at least one closing zero byte,
    /// and padded with zero bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class WriteCustomer
    {
        private const int AnlagenNrLength = 32;
        private const int FreetextLength = 64;

        public WriteCustomer(string anlagenNr)
        {
            AnlagenNr = anlagenNr;
        }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = AnlagenNrLength)]
        public string AnlagenNr { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = FreetextLength)]
        public string Freetext1 { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = FreetextLength)]
        public string Freetext2 { get; set; }

        [field: MarshalAs(UnmanagedType.ByValTStr, SizeConst = FreetextLength)]
        public string Freetext3 { get; set; }

        public static explicit operator byte[](WriteCustomer customer)
        {
            var bytes = new byte[Marshal.SizeOf(customer)];
            Put(bytes, 0, customer.AnlagenNr, AnlagenNrLength);
            Put(bytes, AnlagenNrLength, customer.Freetext1, FreetextLength);
            Put(bytes, AnlagenNrLength + FreetextLength, customer.Freetext2, FreetextLength);
            Put(bytes, AnlagenNrLength + 2 * FreetextLength, customer.Freetext3, FreetextLength);
            return bytes;
        }

        private static void Put(byte[] bytes, int offset, string text, int length)
        {
            var encoded = ByteListExtensions.Latin1.GetBytes(text ?? "");
            Array.Copy(encoded, 0, bytes, offset, Math.Min(encoded.Length, length - 1));
        }
    }
}
