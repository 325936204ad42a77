using System;

/// <summary>
/// The arithmetic (MQ) decoder over the parser's reader, with its integer and symbol id contexts.
/// The arithmetic decoding itself is not part of this source, so every operation throws.
/// </summary>
public sealed class BlockDecoder
{
    private const string Missing = "The JBIG2 arithmetic (MQ) decoder is not part of this source.";

    private BitReader reader;

    public Filter IadhContexts;

    public Filter IadwContexts;

    public Filter IaexContexts;

    public Filter IaaiContexts;

    public Filter IardxContexts;

    public Filter IardyContexts;

    public Filter IaidContexts;

    public BlockDecoder(BitReader reader)
    {
        this.reader = reader;
    }

    public void Start()
    {
        throw new NotSupportedException(Missing);
    }

    public void ResetIntegerContexts(int codeLength)
    {
        throw new NotSupportedException(Missing);
    }

    public void ResetGenericContexts(int template, Filter previous)
    {
        throw new NotSupportedException(Missing);
    }

    public void ResetRefinementContexts(int template, Filter previous)
    {
        throw new NotSupportedException(Missing);
    }

    public FlaggedValue DecodeInteger(Filter contexts)
    {
        throw new NotSupportedException(Missing);
    }

    public long DecodeSymbolId(long codeLength, Filter contexts)
    {
        throw new NotSupportedException(Missing);
    }
}
