using System;

/// <summary>
/// The flags of a text region segment.
/// </summary>
public sealed class TextRegionFlags : FlagsParserBase
{
    public override void ApplyFlags(int value)
    {
        // The fields tile bits 0 to 15 with no gaps. Higher bits stay only in flags.
        flags = value;
        flagValues[StringResources.GetString(1601140014)] = value & 1;
        flagValues[StringResources.GetString(1601140024)] = value >> 1 & 1;
        flagValues[StringResources.GetString(1601139976)] = value >> 2 & 3;
        flagValues[StringResources.GetString(1601140048)] = value >> 4 & 3;
        flagValues[StringResources.GetString(1601140082)] = value >> 6 & 1;
        flagValues[StringResources.GetString(1601140033)] = value >> 7 & 3;
        flagValues[StringResources.GetString(1601140067)] = value >> 9 & 1;
        // This is a five-bit field with a range of 0 to 31. For example, 0x7C00 gives 31 here.
        flagValues[StringResources.GetString(1601140133)] = value >> 10 & 31;
        flagValues[StringResources.GetString(1601140154)] = value >> 15 & 1;
        if (StreamParser.Verbose)
        {
            Console.WriteLine(string.Concat(flagValues));
        }
    }
}
