using System;

/// <summary>
/// A one-bit bitmap (a page, region or symbol), stored row by row in a BitSet, with the decoders
/// that fill it. The generic, refinement and text region decoding is not part of this source.
/// </summary>
public sealed class Entry
{
    private long width;

    private long height;

    private int number;

    private BlockDecoder arithmeticDecoder;

    private CodeTableDecoder huffmanDecoder;

    private OptionSet mmrDecoder;

    public BitSet Bits;

    public Entry(long width, long height, BlockDecoder arithmeticDecoder, CodeTableDecoder huffmanDecoder, OptionSet mmrDecoder)
    {
        this.width = width;
        this.height = height;
        this.arithmeticDecoder = arithmeticDecoder;
        this.huffmanDecoder = huffmanDecoder;
        this.mmrDecoder = mmrDecoder;
        Bits = new BitSet(width * height);
    }

    public long GetWidth()
    {
        return width;
    }

    public long GetHeight()
    {
        return height;
    }

    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int value)
    {
        number = value;
    }

    /// <summary>
    /// Sets every pixel to the given default pixel value (0 or 1).
    /// </summary>
    public void Fill(int pixel)
    {
        Bits.SetAll(pixel == 1);
    }

    public void SetPixel(long x, long y, long pixel)
    {
        Bits.AssignBit(y * width + x, pixel != 0L);
    }

    /// <summary>
    /// Returns a copy of the part with its top left corner at x, y.
    /// </summary>
    public Entry CopyPart(long x, long y, long partWidth, long partHeight)
    {
        Entry part = new Entry(partWidth, partHeight, arithmeticDecoder, huffmanDecoder, mmrDecoder);
        for (long row = 0L; row < partHeight; row++)
        {
            for (long column = 0L; column < partWidth; column++)
            {
                part.Bits.AssignBit(row * partWidth + column, Bits.TestBit((y + row) * width + x + column));
            }
        }
        return part;
    }

    /// <summary>
    /// Combines the region into this bitmap at x, y with the combination operator: 0 OR, 1 AND,
    /// 2 XOR, 3 XNOR, 4 REPLACE. Pixels outside this bitmap are dropped.
    /// </summary>
    public void Combine(Entry region, long x, long y, long combination)
    {
        for (long row = 0L; row < region.height; row++)
        {
            for (long column = 0L; column < region.width; column++)
            {
                if (y + row < 0L || y + row >= height || x + column < 0L || x + column >= width)
                {
                    continue;
                }
                long index = (y + row) * width + x + column;
                bool source = region.Bits.TestBit(row * region.width + column);
                bool target = Bits.TestBit(index);
                switch (combination)
                {
                    case 0L: target |= source; break;
                    case 1L: target &= source; break;
                    case 2L: target ^= source; break;
                    case 3L: target = target == source; break;
                    case 4L: target = source; break;
                }
                Bits.AssignBit(index, target);
            }
        }
    }

    /// <summary>
    /// Packs each row into bytes, first pixel in the highest bit; a row's last partial byte keeps
    /// its pixels in the low bits. With invert set each pixel is flipped (1 is black here, while a
    /// 1bpp bitmap's default palette has 0 as black).
    /// </summary>
    public byte[] PackRows(bool invert)
    {
        byte[] data = new byte[(width + 7L) / 8L * height];
        long index = 0L;
        for (long row = 0L; row < height; row++)
        {
            int current = 0;
            int count = 0;
            for (long column = 0L; column < width; column++)
            {
                current = current << 1 | (Bits.TestBit(row * width + column) != invert ? 1 : 0);
                count++;
                if (count == 8)
                {
                    data[index++] = (byte)current;
                    current = 0;
                    count = 0;
                }
            }
            if (count != 0)
            {
                data[index++] = (byte)current;
            }
        }
        return data;
    }

    /// <summary>
    /// Generic region decoding (arithmetic or MMR).
    /// </summary>
    public void DecodeGenericRegion(bool mmr, int template, bool typicalPrediction, bool useSkip, Entry skipBitmap, short[] adaptiveX, short[] adaptiveY, long mmrDataLength)
    {
        throw new NotSupportedException("JBIG2 generic region decoding (arithmetic and MMR) is not part of this source.");
    }

    /// <summary>
    /// Generic refinement region decoding against a reference bitmap.
    /// </summary>
    public void DecodeRefinementRegion(long template, bool typicalPrediction, Entry reference, long offsetX, long offsetY, short[] adaptiveX, short[] adaptiveY)
    {
        throw new NotSupportedException("JBIG2 refinement region decoding is not part of this source.");
    }

    /// <summary>
    /// Text region decoding: places symbols from the dictionaries.
    /// </summary>
    public void DecodeTextRegion(bool huffman, bool refine, long instanceCount, long stripSizeLog, long symbolCount, long[][] symbolCodeTable, long codeLength, Entry[] symbols, int cornerMode, int operatorMode, bool transposed, int defaultPixel, int offsetValue, long[,] firstSTable, long[,] deltaSTable, long[,] deltaTTable, long[,] refDWTable, long[,] refDHTable, long[,] refDXTable, long[,] refDYTable, long[,] refSizeTable, int refinementTemplate, short[] adaptiveX, short[] adaptiveY, StreamParser parser)
    {
        throw new NotSupportedException("JBIG2 text region decoding is not part of this source.");
    }
}
