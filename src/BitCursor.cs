using System;

/// <summary>
/// Holds a public key with its input and output block sizes, applies the key to one block (modular
/// exponentiation) and writes the result, left-padded with zeros, to an output buffer.
/// </summary>
internal sealed class BitCursor
{
    private ChannelPair key;

    private int bitLength;

    private int inputBlockSize;

    private int outputBlockSize;

    public void Initialize(bool encrypting, ChannelPair key)
    {
        this.key = key;
        this.bitLength = this.key.GetModulus().GetBitLength();
        // When decrypting, the input block size rounds bitLength up to whole bytes and the output
        // block size rounds bitLength minus one down; encrypting swaps them. For example,
        // bitLength 10 gives 2 and 1.
        this.SetInputBlockSize(BitCursor.ComputeInputBlockSize(this.bitLength, encrypting));
        this.SetOutputBlockSize(BitCursor.ComputeOutputBlockSize(this.bitLength, encrypting));
    }

    public int GetInputBlockSize()
    {
        return this.inputBlockSize;
    }

    private void SetInputBlockSize(int value)
    {
        this.inputBlockSize = value;
    }

    public int GetOutputBlockSize()
    {
        return this.outputBlockSize;
    }

    private void SetOutputBlockSize(int value)
    {
        this.outputBlockSize = value;
    }

    private static int ComputeInputBlockSize(int bitLength, bool encrypting)
    {
        if (!encrypting)
        {
            // (bitLength + 7) / 8 is the number of whole bytes needed to hold bitLength bits; for
            // example, 9 gives 2.
            return (bitLength + 7) / 8;
        }
        // (bitLength - 1) / 8 is the index of the byte that holds the last bit; for example, 9
        // gives 1. For bitLength 0, integer division also gives 0.
        return (bitLength - 1) / 8;
    }

    private static int ComputeOutputBlockSize(int bitLength, bool encrypting)
    {
        if (!encrypting)
        {
            return (bitLength - 1) / 8;
        }
        return (bitLength + 7) / 8;
    }

    public BitBuffer CreateBuffer(byte[] input, int offset, int length)
    {
        // The 1 passed here is the sign, so the bytes are read as a non-negative number.
        return new BitBuffer(1, input, offset, length);
    }

    public int ClearAndWrite(BitBuffer result, byte[] output, int outputOffset)
    {
        // The padding size is the output block size minus the byte length of the result; if the
        // result is longer than the block size, this value is negative and Array.Clear throws.
        int padding = this.GetOutputBlockSize() - result.GetByteLength();
        // Clears the leading padding so that data left from an earlier block does not show through.
        Array.Clear(output, outputOffset, padding);
        outputOffset += padding;
        result.WriteMagnitude(output, outputOffset);
        // Returns the output block size rather than the number of bytes written, so callers step
        // by the same amount for every block.
        return this.GetOutputBlockSize();
    }

    public BitBuffer ProcessBlock(BitBuffer input)
    {
        return input.ModPow(this.key.GetExponent(), this.key.GetModulus());
    }
}
