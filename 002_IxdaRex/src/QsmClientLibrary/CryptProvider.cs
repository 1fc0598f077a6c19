/*
 * Wraps the DataProtection class and adds byte helpers. ProtectData and UnProtectData pass a
 * 32-bit entropy value as its four BitConverter bytes and always return true; the other methods
 * convert between bytes and hex text or between uint and a chosen byte order.
 */
namespace QsmClientLibrary
{
  using System;
  using System.Net.Sockets;
  using System.Security.Cryptography;
  using System.Security.AccessControl;
  using System.Security.Principal;
  using System.Text;
  using System.Windows.Forms;

  class CryptProvider
  {
    public static bool ProtectData(byte[] src, out byte[] dst, uint entropy)
    {
      // Entropy bytes follow machine byte order, so 0x1A2B3C4D becomes {0x4D,0x3C,0x2B,0x1A} on a
      // little-endian machine.
      dst = DataProtection.Encrypt(DataProtection.KeyType.UserKey, src, BitConverter.GetBytes(entropy), "");

      return true;
    }

    public static bool UnProtectData(byte[] src, out byte[] dst, uint entropy)
    {
      string description;
      // The description output is not passed back to the caller.
      dst = DataProtection.Decrypt(src, BitConverter.GetBytes(entropy), out description);

      return true;
    }

    public static Byte[] HexToByte(String hex)
    {
      // Two hex characters make one byte and an odd last character is dropped, so "ABC" gives
      // {0xAB}.
      byte[] buf = new byte[hex.Length / 2];
      for (int i = 0; i < buf.Length; i++)
      {
        buf[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
      }
      return buf;
    }
 
    public static String ByteToHex(Byte[] data)
    {
      StringBuilder hex = new StringBuilder();
 
      for (int i = 0; i < data.Length; i++)
      {
        // "X2" writes uppercase two-digit hex, so {0x0A,0xFF} becomes "0AFF".
        hex.Append(data[i].ToString("X2"));
      }
 
      return hex.ToString();
    }

    public enum Endian
    {
      LITTLE_ENDIAN,
      BIG_ENDIAN
    }
 
    /// <summary>
    /// Byte[]からUInt32に変換する
    /// </summary>
    /// <param name="bytes">変換の対象Byte[]</param>
    /// <param name="endian">対象のバイナリが BIG_ENDIAN か LITTLE_ENDIANか指定する</param>
    /// <returns>結果出力</returns>
    public static uint ByteToUInt32(byte[] bytes, CryptProvider.Endian endian)
    {
      // Array.Reverse changes the first four bytes of the caller's array in place. For example,
      // {0x00,0x00,0x01,0x00} read as BIG_ENDIAN gives 256.
      if (BitConverter.IsLittleEndian && endian == Endian.BIG_ENDIAN
        || !BitConverter.IsLittleEndian && endian == Endian.LITTLE_ENDIAN)
      {
        // バイト配列を endian に合わせて変換する
        Array.Reverse(bytes, 0, 4);
      }
      // Reads the first four bytes; an array shorter than four throws.
      return BitConverter.ToUInt32(bytes, 0);
    }
    
    /// <summary>
    /// UInt32からByte[]に変換する
    /// </summary>
    /// <param name="v">変換の対象UInt32</param>
    /// <param name="endian">変換後のByte[]を、 BIG_ENDIAN か LITTLE_ENDIANかのどちらか指定する</param>
    /// <returns>結果出力</returns>
    public static byte[] UInt32ToByte(uint v, CryptProvider.Endian endian)
    {
      byte[] bytes = BitConverter.GetBytes(v);
      // On a little-endian machine, 256 with BIG_ENDIAN gives {0x00,0x00,0x01,0x00}.
      if (BitConverter.IsLittleEndian && endian == Endian.BIG_ENDIAN
        || !BitConverter.IsLittleEndian && endian == Endian.LITTLE_ENDIAN)
      {
        Array.Reverse(bytes);
      }
      return bytes;
    }
  }
}
