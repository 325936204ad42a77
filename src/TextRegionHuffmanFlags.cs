using System;

/// <summary>
/// The Huffman table selections of a text region segment.
/// </summary>
public sealed class TextRegionHuffmanFlags : FlagsParserBase
{
    public override void ApplyFlags(int value)
    {
        // Seven two-bit fields cover bits 0 to 13, and one bit covers bit 14. Bit 15 is kept only
        // in flags.
        flags = value;
        flagValues[StringResources.GetString(1601140110)] = value & 3;
        flagValues[StringResources.GetString(1601140125)] = value >> 2 & 3;
        // For example, a value of 0x0030 gives 3 here and 0 in the neighbouring fields.
        flagValues[StringResources.GetString(1601140204)] = value >> 4 & 3;
        flagValues[StringResources.GetString(1601140163)] = value >> 6 & 3;
        flagValues[StringResources.GetString(1601140177)] = value >> 8 & 3;
        flagValues[StringResources.GetString(1601139751)] = value >> 10 & 3;
        flagValues[StringResources.GetString(1601139765)] = value >> 12 & 3;
        flagValues[StringResources.GetString(1601139723)] = value >> 14 & 1;
        if (StreamParser.Verbose)
        {
            Console.WriteLine(string.Concat(flagValues));
        }
    }
}
