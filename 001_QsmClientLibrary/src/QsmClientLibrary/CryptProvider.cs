/*
 * Wraps a DataProtection helper for machine-key encryption with a numeric entropy value, and
 * supplies hex-string and unsigned 32-bit byte conversions with a selectable byte order. Every
 * method is static, keeps no state and works only on its arguments.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace QsmClientLibrary
{
    class CryptProvider
    {
        //Entropyは任意コード (適当でいい)

        /// <summary>
        /// 任意のエンコード方式を指定してDpapi暗号化する
        /// </summary>
        public static bool ProtectData(byte[] src, out byte[] dst,
                                       uint entropy)
        {
            // The entropy goes in as BitConverter's four bytes in the machine's byte order, so
            // UnProtectData needs the same number to succeed.
            dst = DataProtection.Encrypt(DataProtection.KeyType.MachineKey,
                                         src, System.BitConverter.GetBytes(entropy), "");
            // Gives true whenever the call returns; an exception from it reaches the caller.
            return true;
        }

        /// <summary>
        /// 任意のエンコード方式を指定してDpapi復号化する
        /// </summary>
        public static bool UnProtectData(byte[] src, out byte[] dst,
                                         uint entropy)
        {
            string locked;
            dst = DataProtection.Decrypt(src, System.BitConverter.GetBytes(entropy),
                                         out locked);
            return true;
        }
        public static byte[] HexToByte(string hex)
        {
            // Two characters make one byte, so "0A1F" gives {0x0A, 0x1F}; an odd last character is
            // dropped, and a non-hex pair makes Convert.ToByte throw FormatException.
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; ++i)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
        public static string ByteToHex(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; ++i)
            {
                // Each byte becomes two upper-case digits, so {10, 255} gives "0AFF".
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public static uint ByteToUInt32(byte[] bytes, Endian endian)
        {
            if ((BitConverter.IsLittleEndian && endian == Endian.BIG_ENDIAN) ||
                (!BitConverter.IsLittleEndian && endian == Endian.LITTLE_ENDIAN))
            {
                // Reverses the first four bytes of the caller's array in place. Only those are
                // read, so big-endian 00 00 01 00 gives 256.
                Array.Reverse(bytes, 0, 4);
            }
            return BitConverter.ToUInt32(bytes, 0);
        }
        public static byte[] UInt32ToByte(uint v, Endian endian)
        {
            // For 256 with BIG_ENDIAN this yields 00 00 01 00, which ByteToUInt32 with the same
            // order turns back into 256.
            byte[] bytes = BitConverter.GetBytes(v);
            if ((BitConverter.IsLittleEndian && endian == Endian.BIG_ENDIAN) ||
                (!BitConverter.IsLittleEndian && endian == Endian.LITTLE_ENDIAN))
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
        public enum Endian
        {
            LITTLE_ENDIAN = 0,
            BIG_ENDIAN = 1,
        }
    }

}
