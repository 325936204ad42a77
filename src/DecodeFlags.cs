/// <summary>
/// Options passed to StreamParser.Parse; the parser does not read them.
/// </summary>
public enum DecodeFlags
{
}
