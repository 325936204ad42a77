using System;

public abstract class ScanReaderBase : BaseProcessor
{
    protected int originX;

    protected int originY;

    protected int extentX;

    protected int extentY;

    protected Gc statusBits = new Gc();

    public ScanReaderBase(StreamParser parser) : base(parser)
    {
    }

    public override void Execute()
    {
        short[] buffer = new short[4];
        this.provider.ReadBytes(buffer);
        this.originX = ByteConverter.ToInt32(buffer);
        buffer = new short[4];
        this.provider.ReadBytes(buffer);
        this.originY = ByteConverter.ToInt32(buffer);
        if (StreamParser.Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139175) + this.originX.ToString() + StringResources.GetString(1601127961) + this.originY.ToString());
        }
        buffer = new short[4];
        this.provider.ReadBytes(buffer);
        this.extentX = ByteConverter.ToInt32(buffer);
        buffer = new short[4];
        this.provider.ReadBytes(buffer);
        this.extentY = ByteConverter.ToInt32(buffer);
        if (StreamParser.Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601140578) + this.extentX.ToString() + StringResources.GetString(1601141948) + this.extentY.ToString());
        }
        short flags = this.provider.ReadByte();
        this.statusBits.ApplyFlags((int)flags);
        if (StreamParser.Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601140601) + flags.ToString());
        }
    }
}
