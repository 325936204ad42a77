using System;

/// <summary>
/// A pattern dictionary segment (type 16). Its decoding is not part of this source.
/// </summary>
public sealed class FrameSet : BaseProcessor
{
    public FrameSet(StreamParser parser)
        : base(parser)
    {
    }

    public override void Execute()
    {
        throw new NotSupportedException("JBIG2 pattern dictionary decoding is not part of this source.");
    }
}
