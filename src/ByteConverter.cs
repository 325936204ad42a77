/// <summary>
/// Joins big-endian byte values (one byte per short) into an integer.
/// </summary>
public static class ByteConverter
{
    public static int ToInt32(short[] bytes)
    {
        return bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | (int)bytes[3];
    }

    public static int ToInt16(short[] bytes)
    {
        return bytes[0] << 8 | (int)bytes[1];
    }
}
