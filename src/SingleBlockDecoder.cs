using System;

/// <summary>
/// A generic region segment (types 36, 38 and 39). Its decoding is not part of this source.
/// </summary>
public sealed class SingleBlockDecoder : BaseProcessor
{
    private bool immediate;

    public SingleBlockDecoder(StreamParser parser, bool immediate)
        : base(parser)
    {
        this.immediate = immediate;
    }

    public override void Execute()
    {
        throw new NotSupportedException("JBIG2 generic region decoding is not part of this source.");
    }
}
