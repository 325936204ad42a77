using System;

/// <summary>
/// A generic refinement region segment (types 40, 42 and 43), refining the region of a referred
/// segment. Its decoding is not part of this source.
/// </summary>
public sealed class ArrayRecord : BaseProcessor
{
    private bool immediate;

    private int[] referredSegments;

    private int referredSegmentCount;

    public ArrayRecord(StreamParser parser, bool immediate, int[] referredSegments, int referredSegmentCount)
        : base(parser)
    {
        this.immediate = immediate;
        this.referredSegments = referredSegments;
        this.referredSegmentCount = referredSegmentCount;
    }

    public override void Execute()
    {
        throw new NotSupportedException("JBIG2 refinement region decoding is not part of this source.");
    }
}
