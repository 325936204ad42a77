/// <summary>
/// Reads bytes and single bits, most significant bit first, from a byte array.
/// </summary>
public sealed class BitReader
{
    private byte[] data;

    private int position;

    private int bitOffset;

    public BitReader(byte[] data)
    {
        this.data = data;
    }

    public void Skip(int count)
    {
        position += count;
    }

    public bool IsFinished()
    {
        return position >= data.Length;
    }

    public short ReadByte()
    {
        return (short)(data[position++] & 255);
    }

    public void ReadBytes(short[] buffer)
    {
        for (int i = 0; i < buffer.Length; i++)
        {
            buffer[i] = ReadByte();
        }
    }

    public int ReadBit()
    {
        int bit = (data[position] >> (7 - bitOffset)) & 1;
        bitOffset++;
        if (bitOffset == 8)
        {
            bitOffset = 0;
            position++;
        }
        return bit;
    }

    public int ReadBits(long count)
    {
        int result = 0;
        for (long i = 0L; i < count; i++)
        {
            result = (result << 1) | ReadBit();
        }
        return result;
    }

    /// <summary>
    /// Skips the rest of a partly read byte, so the next read starts on a byte boundary.
    /// </summary>
    public void ConsumeRemainingBits()
    {
        if (bitOffset != 0)
        {
            bitOffset = 0;
            position++;
        }
    }
}
