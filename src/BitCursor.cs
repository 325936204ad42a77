using System;

/// <summary>
/// Holds the per-row byte offsets at the edges of a 1-bit image row and fills rows into a shared
/// destination buffer.
/// </summary>
internal sealed class BitCursor
{
    private ChannelPair channels;

    private int colors;

    private int firstOffset;

    private int secondOffset;

    public void Initialize(bool isGeneric, ChannelPair ioPixHelper)
    {
        this.channels = ioPixHelper;
        this.colors = this.channels.GetFirst().xi();
        // In the non-generic case the first offset rounds colors up to whole bytes and the second
        // rounds colors minus one down; the generic case swaps them. For example, colors 10 gives
        // 2 and 1.
        this.SetFirstOffset(BitCursor.ComputeFirstOffset(this.colors, isGeneric));
        this.SetSecondOffset(BitCursor.ComputeSecondOffset(this.colors, isGeneric));
    }

    public int GetFirstOffset()
    {
        return this.firstOffset;
    }

    private void SetFirstOffset(int value)
    {
        this.firstOffset = value;
    }

    public int GetSecondOffset()
    {
        return this.secondOffset;
    }

    private void SetSecondOffset(int value)
    {
        this.secondOffset = value;
    }

    private static int ComputeFirstOffset(int colors, bool isGeneric)
    {
        if (!isGeneric)
        {
            // (colors + 7) / 8 is the number of whole bytes needed to hold colors bits; for
            // example, 9 gives 2.
            return (colors + 7) / 8;
        }
        // (colors - 1) / 8 is the index of the byte that holds the last bit; for example, 9 gives
        // 1. For colors 0, integer division also gives 0.
        return (colors - 1) / 8;
    }

    private static int ComputeSecondOffset(int colors, bool isGeneric)
    {
        if (!isGeneric)
        {
            return (colors - 1) / 8;
        }
        return (colors + 7) / 8;
    }

    public BitBuffer CreateBuffer(byte[] padImage, int padLine, int cropX)
    {
        // The 1 passed here is the bit depth, which matches the bi-level images this class
        // handles.
        return new BitBuffer(1, padImage, padLine, cropX);
    }

    public int ClearAndWrite(BitBuffer srcPix, byte[] dstImage, int yOffset)
    {
        // The padding size is the second offset minus the data length of the source row; if the
        // row is longer than the offset, this value is negative and Array.Clear throws.
        int num = this.GetSecondOffset() - srcPix.d();
        // Clears the leading padding so that data left from an earlier row does not show through.
        Array.Clear(dstImage, yOffset, num);
        yOffset += num;
        srcPix.a(dstImage, yOffset);
        // Returns the fixed offset rather than the number of bytes written, so callers step by the
        // same amount for every row.
        return this.GetSecondOffset();
    }

    public BitBuffer Merge(BitBuffer cropPix)
    {
        return cropPix.a(this.channels.GetSecond(), this.channels.GetFirst());
    }
}
