using System;

/// <summary>
/// The arithmetic (MQ) decoder over the parser's reader, with its integer and symbol id contexts.
/// The arithmetic decoding itself is not part of this source, so every operation throws.
/// </summary>
public sealed class BlockDecoder
{
    private const string Missing = "The JBIG2 arithmetic (MQ) decoder is not part of this source.";

    private BitReader reader;

    public Filter f;

    public Filter g;

    public Filter h;

    public Filter i;

    public Filter n;

    public Filter o;

    public Filter s;

    public BlockDecoder(BitReader reader)
    {
        this.reader = reader;
    }

    public void a()
    {
        throw new NotSupportedException(Missing);
    }

    public void a(int codeLength)
    {
        throw new NotSupportedException(Missing);
    }

    public void a(int template, Filter previous)
    {
        throw new NotSupportedException(Missing);
    }

    public void b(int template, Filter previous)
    {
        throw new NotSupportedException(Missing);
    }

    public FlaggedValue a(Filter contexts)
    {
        throw new NotSupportedException(Missing);
    }

    public long a(long codeLength, Filter contexts)
    {
        throw new NotSupportedException(Missing);
    }
}
