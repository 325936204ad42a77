/// <summary>
/// A fixed-size bit array packed into 64-bit words: bit i lives in word i &gt;&gt; 6 at position i
/// &amp; 63, so the same shift and mask appear in every accessor. Single bits can be set, cleared,
/// tested or assigned from a bool, and there are whole-array fills, half-open range fills and an
/// OR-copy of a run of bits from another set. Indexes are not checked against BitLength, only
/// against the word array's bounds.
/// </summary>
public sealed class BitSet
{
    public long[] Words;

    public long BitLength;

    public BitSet(long bitLength)
    {
        this.BitLength = bitLength;
        // The word count rounds up, so 130 bits need 130 / 64 = 2 words plus 1 for the remaining 2
        // bits, giving 3.
        long wordCount = bitLength / 64L;
        if (bitLength % 64L != 0L)
        {
            wordCount += 1L;
        }
        this.Words = new long[wordCount];
    }
    public static int WordShift = 6;

    /// <summary>
    /// ulong.MaxValue &gt;&gt; 58 leaves the low six bits set, so WordMask is 63 and index &amp;
    /// WordMask is the bit position inside its word.
    /// </summary>
    public static int WordMask = (int)(ulong.MaxValue >> 64 - BitSet.WordShift);

    public long GetCapacity()
    {
        return this.BitLength;
    }

    public void SetAll(bool value)
    {
        if (value)
        {
            for (long i = 0L; i < (long)this.Words.Length; i += 1L)
            {
                // Whole words are filled, so SetAll(true) also sets the padding bits above
                // BitLength in the last word.
                this.Words[i] = -1L;
            }
            return;
        }
        for (long j = 0L; j < (long)this.Words.Length; j += 1L)
        {
            this.Words[j] = 0L;
        }
    }

    public void SetRange(long start, long end, bool value)
    {
        if (value)
        {
            // The range is half-open: start is included, end is not, and start >= end changes
            // nothing.
            for (long i = start; i < end; i += 1L)
            {
                this.SetBit(i);
            }
            return;
        }
        for (long j = start; j < end; j += 1L)
        {
            this.ClearBit(j);
        }
    }

    public void CopyBitsFrom(long destIndex, BitSet source, long sourceIndex, long count)
    {
        // Each source word is rotated left by this difference, so a bit read at source position p
        // lands at position p + shift in the destination word. Bits are only ORed in, so
        // destination bits that are already set stay set.
        long shift = destIndex - sourceIndex;
        long word = source.Words[sourceIndex >> BitSet.WordShift];
        word = (word << (int)shift | (long)((ulong)word >> (int)(64L - shift)));
        // This branch handles a run that fits in one source word. For example, sourceIndex 3 with
        // count 10 ends at 13, which is at most 64, so the single rotated word loaded above
        // supplies every bit.
        if ((sourceIndex & (long)BitSet.WordMask) + count <= 64L)
        {
            sourceIndex += shift;
            for (long j = 0L; j < count; j += 1L)
            {
                this.Words[destIndex >> BitSet.WordShift] |= (word & 1L << (int)sourceIndex);
                sourceIndex += 1L;
                destIndex += 1L;
            }
            return;
        }
        for (long i = 0L; i < count; i += 1L)
        {
            // A new source word is loaded and rotated only when sourceIndex reaches a multiple of
            // 64.
            if ((sourceIndex & (long)BitSet.WordMask) == 0L)
            {
                word = source.Words[sourceIndex >> BitSet.WordShift];
                word = (word << (int)shift | (long)((ulong)word >> (int)(64L - shift)));
            }
            this.Words[(long)((ulong)destIndex >> BitSet.WordShift)] |= (word & 1L << (int)(sourceIndex + shift));
            sourceIndex += 1L;
            destIndex += 1L;
        }
    }

    public void AssignBit(long index, bool value)
    {
        if (value)
        {
            this.SetBit(index);
            return;
        }
        this.ClearBit(index);
    }

    public void SetBit(long index)
    {
        // C# uses only the low six bits of a long shift count, so 1L << (int)index selects bit
        // index & 63. For example, index 70 goes to word 1, bit 6.
        this.Words[(long)((ulong)index >> BitSet.WordShift)] |= 1L << (int)index;
    }

    public void ClearBit(long index)
    {
        this.Words[(long)((ulong)index >> BitSet.WordShift)] &= ~(1L << (int)index);
    }

    public bool TestBit(long index)
    {
        return (this.Words[(long)((ulong)index >> BitSet.WordShift)] & 1L << (int)index) != 0L;
    }
}
