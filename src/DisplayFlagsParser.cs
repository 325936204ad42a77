/*
 * Splits a flag value into three named fields: bit 0, a two-bit field taken from bits 1–2, and bit
 * 3. For example, 13 (binary 1101) gives 1, 2 and 1. The raw value is kept in flags, and the
 * dictionary is printed when verbose output is on.
 */
using System;

public sealed class DisplayFlagsParser : FlagsParserBase
{
    public override void ApplyFlags(int value)
    {
        this.flags = value;
        this.flagValues[StringResources.GetString(1601142162)] = (value & 1);
        this.flagValues[StringResources.GetString(1601142168)] = (value >> 1 & 3);
        this.flagValues[StringResources.GetString(1601142254)] = (value >> 3 & 1);
        if (StreamParser.Verbose)
        {
            Console.WriteLine(string.Concat(this.flagValues));
        }
    }
}
