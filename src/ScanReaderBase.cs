/*
 * Reads a region segment header in a fixed order: width, height, x and y, each decoded from four
 * values, followed by one flags byte. Every read advances the stream, so this order must match the
 * data. The values are stored in protected fields for subclasses, and the flags byte is decoded
 * into named fields by the RegionSegmentFlags instance. When verbose output is on, the size,
 * position and raw flags are printed.
 */
using System;

public abstract class ScanReaderBase : BaseProcessor
{
    protected int regionWidth;

    protected int regionHeight;

    protected int regionX;

    protected int regionY;

    protected RegionSegmentFlags regionSegmentFlags = new RegionSegmentFlags();

    public ScanReaderBase(StreamParser parser) : base(parser)
    {
    }

    public override void Execute()
    {
        // A new four-element buffer is filled for each field, and ByteConverter turns its contents
        // into one int.
        short[] buffer = new short[4];
        this.provider.ReadBytes(buffer);
        this.regionWidth = ByteConverter.ToInt32(buffer);
        buffer = new short[4];
        this.provider.ReadBytes(buffer);
        this.regionHeight = ByteConverter.ToInt32(buffer);
        if (StreamParser.Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139175) + this.regionWidth.ToString() + StringResources.GetString(1601127961) + this.regionHeight.ToString());
        }
        buffer = new short[4];
        this.provider.ReadBytes(buffer);
        this.regionX = ByteConverter.ToInt32(buffer);
        buffer = new short[4];
        this.provider.ReadBytes(buffer);
        this.regionY = ByteConverter.ToInt32(buffer);
        if (StreamParser.Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601140578) + this.regionX.ToString() + StringResources.GetString(1601141948) + this.regionY.ToString());
        }
        // ReadByte returns a short, which is widened to int when it is passed to ApplyFlags.
        short flags = this.provider.ReadByte();
        this.regionSegmentFlags.ApplyFlags(flags);
        if (StreamParser.Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601140601) + flags.ToString());
        }
    }
}
