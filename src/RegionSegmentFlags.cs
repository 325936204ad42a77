using System;

/// <summary>
/// The flags of a region segment: bits 0 to 2 hold the combination operator.
/// </summary>
public sealed class RegionSegmentFlags : FlagsParserBase
{
    public static string CombinationOperatorKey = "CombinationOperator";

    public override void ApplyFlags(int value)
    {
        flags = value;
        flagValues[CombinationOperatorKey] = value & 7;
        if (StreamParser.Verbose)
        {
            Console.WriteLine(string.Concat(flagValues));
        }
    }
}
