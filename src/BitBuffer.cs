using System;
using System.Numerics;

/// <summary>
/// A big integer read from and written as big-endian unsigned bytes; System.Numerics.BigInteger
/// does the arithmetic.
/// </summary>
internal sealed class BitBuffer
{
    private readonly BigInteger value;

    private BitBuffer(BigInteger value)
    {
        this.value = value;
    }

    public BitBuffer(int sign, byte[] bytes, int offset, int length)
    {
        // BigInteger takes little-endian two's complement, so the bytes are reversed and a zero
        // byte is left at the top to keep the magnitude positive.
        byte[] little = new byte[length + 1];
        for (int i = 0; i < length; i++)
        {
            little[i] = bytes[offset + length - 1 - i];
        }
        this.value = new BigInteger(little) * sign;
    }

    private byte[] Magnitude()
    {
        byte[] little = BigInteger.Abs(this.value).ToByteArray();
        int length = little.Length;
        while (length > 0 && little[length - 1] == 0)
        {
            length--;
        }
        byte[] big = new byte[length];
        for (int i = 0; i < length; i++)
        {
            big[i] = little[length - 1 - i];
        }
        return big;
    }

    /// <summary>Bit length of the magnitude.</summary>
    public int GetBitLength()
    {
        byte[] magnitude = this.Magnitude();
        if (magnitude.Length == 0)
        {
            return 0;
        }
        int bits = (magnitude.Length - 1) * 8;
        for (int top = magnitude[0]; top != 0; top >>= 1)
        {
            bits++;
        }
        return bits;
    }

    /// <summary>Byte length of the magnitude.</summary>
    public int GetByteLength()
    {
        return this.Magnitude().Length;
    }

    /// <summary>Writes the magnitude big-endian at offset and returns the number of bytes written.</summary>
    public int WriteMagnitude(byte[] output, int offset)
    {
        byte[] magnitude = this.Magnitude();
        Buffer.BlockCopy(magnitude, 0, output, offset, magnitude.Length);
        return magnitude.Length;
    }

    /// <summary>This value raised to exponent, modulo modulus.</summary>
    public BitBuffer ModPow(BitBuffer exponent, BitBuffer modulus)
    {
        return new BitBuffer(BigInteger.ModPow(this.value, exponent.value, modulus.value));
    }
}
