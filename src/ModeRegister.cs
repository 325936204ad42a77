public sealed class ModeRegister : FlagsParserBase
{
    public static string DefaultPixelKey = StringResources.GetString(1601139056);

    public static string CombinationOperatorKey = StringResources.GetString(1601139022);

    /// <summary>
    /// Bit 2 gives the default pixel and bits 3 and 4 give the combination operator, e.g. 28 gives
    /// 1 and 3.
    /// </summary>
    public override void ApplyFlags(int value)
    {
        flags = value;
        flagValues[DefaultPixelKey] = value >> 2 & 1;
        flagValues[CombinationOperatorKey] = value >> 3 & 3;
        if (StreamParser.Verbose)
        {
            System.Console.WriteLine(string.Concat(flagValues));
        }
    }
}
