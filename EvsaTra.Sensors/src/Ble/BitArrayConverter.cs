using System;
using System.Collections;

namespace EvsaTra.Sensors.Ble
{
    /// <summary>
    /// Reads little-endian fields from GATT characteristic bits (bit 0 is the lowest bit of byte 0).
    /// </summary>
    public static class BitArrayConverter
    {
        private static ulong ConvertBits(BitArray bits, int offset, int count)
        {
            ulong value = 0;
            for (var i = 0; i < count; i++)
            {
                if (bits.Get(offset + i))
                {
                    value |= 1UL << i;
                }
            }

            return value;
        }

        /// <summary>
        /// Signed (two's complement) value of <paramref name="count"/> bits.
        /// </summary>
        public static int ConvertInt(BitArray bits, int offset, int count)
        {
            var value = (long) ConvertBits(bits, offset, count);
            return (int) (bits.Get(offset + count - 1) ? value - (1L << count) : value);
        }

        public static byte ConvertUInt8(BitArray bits, int offset) => (byte) ConvertBits(bits, offset, 8);

        public static ushort ConvertUInt12(BitArray bits, int offset) => (ushort) ConvertBits(bits, offset, 12);

        public static ushort ConvertUInt16(BitArray bits, int offset) => (ushort) ConvertBits(bits, offset, 16);

        public static uint ConvertUInt32(BitArray bits, int offset) => (uint) ConvertBits(bits, offset, 32);

        /// <summary>
        /// IEEE 11073 FLOAT: 24 bit signed mantissa, then 8 bit signed exponent of 10.
        /// </summary>
        public static double ConvertFloat32BitIeee11073(BitArray bits, int offset)
        {
            return ConvertInt(bits, offset, 24) * Math.Pow(10, ConvertInt(bits, offset + 24, 8));
        }
    }
}
