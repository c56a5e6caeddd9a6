/*
 * Converts between hexadecimal text and byte arrays at two characters per byte. Parsing throws for
 * null or odd-length input. Bad hex digits post a warning event and return null.
 */
using System;
using System.Text;

internal static class MyBitConverter
{
    public static byte[] HexStringToBytes(string hexString)
    {
        if (hexString == null)
        {
            throw new ArgumentNullException("hexString");
        }

        // The low bit of the length shows odd counts. A 5-character string, for example, is
        // rejected.
        if ((hexString.Length & 1) != 0)
        {
            throw new ArgumentOutOfRangeException("hexString", hexString, "hexString must contain an even number of characters.");
        }


        Byte[] retval = new Byte[hexString.Length / 2];

        try
        {
            // Each pair becomes one byte. For example, "0AFF" gives { 0x0A, 0xFF }.
            for (int i = 0; i < hexString.Length; i += 2)
            {
                retval[i / 2] = Byte.Parse(hexString.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
            }
        }
        catch (Exception)
        {
            // A parse failure posts a warning SaveStatEvent and returns null rather than throwing.
            EventManager.AddEvent(new SaveStatEvent("Warning", "--CAUGHT-- Run data was in the wrong format"));
            return null;
        }

        return retval;
    }

    public static string ByteArrayToHexString(Byte[] _byteArray)
    {

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < _byteArray.Length; i++)
        {
            // X2 writes two uppercase digits per byte, so 10 becomes "0A".
            sb.Append(_byteArray[i].ToString("X2"));
        }

        return sb.ToString();
    }
}
