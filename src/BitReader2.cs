using System;

/// <summary>
/// The flags of a symbol dictionary segment.
/// </summary>
public sealed class BitReader2 : FlagsParserBase
{
    public override void ApplyFlags(int value)
    {
        // The raw value stays in flags; each entry below is one field taken from it by shift and
        // then mask.
        flags = value;
        flagValues[StringResources.GetString(1601140571)] = value & 1;
        flagValues[StringResources.GetString(1601140645)] = value >> 1 & 1;
        // Mask 3 takes two bits: for value 0x0C this field is 3, while the fields at bits 0 and 1
        // read 0.
        flagValues[StringResources.GetString(1601140660)] = value >> 2 & 3;
        flagValues[StringResources.GetString(1601140619)] = value >> 4 & 3;
        flagValues[StringResources.GetString(1601140634)] = value >> 6 & 1;
        flagValues[StringResources.GetString(1601140716)] = value >> 7 & 1;
        flagValues[StringResources.GetString(1601140677)] = value >> 8 & 1;
        flagValues[StringResources.GetString(1601140696)] = value >> 9 & 1;
        flagValues[StringResources.GetString(1601140279)] = value >> 10 & 3;
        flagValues[StringResources.GetString(1601140229)] = value >> 12 & 1;
        if (StreamParser.Verbose)
        {
            Console.WriteLine(string.Concat(flagValues));
        }
    }
}
