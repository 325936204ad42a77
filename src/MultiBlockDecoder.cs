using System;

/// <summary>
/// A halftone region segment (types 20, 22 and 23). Its decoding is not part of this source.
/// </summary>
public sealed class MultiBlockDecoder : BaseProcessor
{
    private bool immediate;

    public MultiBlockDecoder(StreamParser parser, bool immediate)
        : base(parser)
    {
        this.immediate = immediate;
    }

    public override void Execute()
    {
        throw new NotSupportedException("JBIG2 halftone region decoding is not part of this source.");
    }
}
