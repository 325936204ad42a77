/// <summary>
/// The MMR (two-dimensional fax) decoder over the parser's reader. The MMR decoding itself is not
/// part of this source.
/// </summary>
public sealed class OptionSet
{
    private BitReader reader;

    public OptionSet(BitReader reader)
    {
        this.reader = reader;
    }
}
