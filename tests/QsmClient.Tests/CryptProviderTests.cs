/*
 * Checks CryptProvider's conversions between bytes and hex text, and between bytes and 32-bit
 * integers in either byte order.
 */
using QsmClientLibrary;
using Xunit;

public class CryptProviderTests
{
    [Fact]
    public void HexConversionsRoundTripAndDropAnOddDigit()
    {
        // Lowercase hex input comes back uppercase after the round trip.
        Assert.Equal("0A0BFF", CryptProvider.ByteToHex(CryptProvider.HexToByte("0a0bff")));
        // Three digits make only one whole byte, so the trailing C is dropped and ABC gives 0xAB.
        Assert.Equal(new byte[] { 0xAB }, CryptProvider.HexToByte("ABC"));
    }

    [Fact]
    public void EndianConversionsFollowTheGivenOrder()
    {
        // Little endian reads 04 03 02 01 as 0x01020304, and big endian reads 00 00 01 00 as 256.
        Assert.Equal(0x01020304u, CryptProvider.ByteToUInt32(CryptProvider.HexToByte("04030201"), CryptProvider.Endian.LITTLE_ENDIAN));
        Assert.Equal(256u, CryptProvider.ByteToUInt32(new byte[] { 0, 0, 1, 0 }, CryptProvider.Endian.BIG_ENDIAN));
        Assert.Equal("04030201", CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(0x01020304, CryptProvider.Endian.LITTLE_ENDIAN)));
        Assert.Equal("01020304", CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(0x01020304, CryptProvider.Endian.BIG_ENDIAN)));
    }
}
