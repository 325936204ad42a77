public sealed class ModeRegister : FlagsParserBase
{
    public static string LowBitsKey = StringResources.GetString(1601139056);

    public static string HighBitsKey = StringResources.GetString(1601139022);

    public override void ApplyFlags(int value)
    {
        flags = value;
        flagValues[LowBitsKey] = value >> 2 & 1;
        flagValues[HighBitsKey] = value >> 3 & 3;
        if (StreamParser.Verbose)
        {
            System.Console.WriteLine(string.Concat(flagValues));
        }
    }
}
