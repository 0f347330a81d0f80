/// <summary>
/// Turns the hex text the Android recorder sends back into bytes.
/// </summary>
public static class HexByteConvert
{
    /// <summary>
    /// Two hex digits per byte, either case, e.g. "7F80" gives { 127, -128 }. An odd last digit is
    /// ignored; a character that is not a hex digit throws FormatException.
    /// </summary>
    public static sbyte[] HexStringToByteArray(string hex)
    {
        var bytes = new sbyte[hex.Length / 2];
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = unchecked((sbyte)System.Convert.ToByte(hex.Substring(i * 2, 2), 16));
        }
        return bytes;
    }

    /// <summary>
    /// The same bits as unsigned bytes, e.g. -128 gives 128.
    /// </summary>
    public static byte[] convert(sbyte[] data)
    {
        var bytes = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            bytes[i] = unchecked((byte)data[i]);
        }
        return bytes;
    }
}
