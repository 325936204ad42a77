using System;

/// <summary>
/// The flags of a region segment: bits 0 to 2 hold the combination operator.
/// </summary>
public sealed class Gc : FlagsParserBase
{
    public static string a = "CombinationOperator";

    public override void ApplyFlags(int value)
    {
        flags = value;
        flagValues[a] = value & 7;
        if (StreamParser.Verbose)
        {
            Console.WriteLine(string.Concat(flagValues));
        }
    }
}
