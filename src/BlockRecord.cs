public sealed class BlockRecord : BaseProcessor
{
    private int height;

    private int width;

    private int yResolution;

    private int xResolution;

    private int striping;

    private ModeRegister pageFlags = new ModeRegister();

    private Entry bitmap;

    public BlockRecord(StreamParser parser) : base(parser)
    {
    }

    public ModeRegister GetFlags()
    {
        return this.pageFlags;
    }

    public Entry GetBitmap()
    {
        return this.bitmap;
    }

    /// <summary>
    /// Reads the page header fields in stream order: width, height, x and y resolution, one flag
    /// byte, then the striping value. Each read depends on the previous one having consumed its
    /// bytes, so the steps cannot be reordered.
    /// </summary>
    public override void Execute()
    {
        if (StreamParser.Verbose)
        {
            System.Console.WriteLine(StringResources.GetString(1601139123));
        }

        short[] value = new short[4];
        provider.ReadBytes(value);
        this.width = ByteConverter.ToInt32(value);

        // A width above 65535 is discarded and the next four values are read as the width.
        if (this.width > 65535)
        {
            provider.ReadBytes(value);
            this.width = ByteConverter.ToInt32(value);
        }

        value = new short[4];
        provider.ReadBytes(value);
        height = ByteConverter.ToInt32(value);

        if (StreamParser.Verbose)
        {
            System.Console.WriteLine(StringResources.GetString(1601139175) + this.width.ToString() + StringResources.GetString(1601127961) + height.ToString());
        }

        value = new short[4];
        provider.ReadBytes(value);
        this.xResolution = ByteConverter.ToInt32(value);

        value = new short[4];
        provider.ReadBytes(value);
        this.yResolution = ByteConverter.ToInt32(value);

        if (StreamParser.Verbose)
        {
            System.Console.WriteLine(StringResources.GetString(1601139194) + this.xResolution.ToString() + StringResources.GetString(1601127961) + this.yResolution.ToString());
        }

        short flagByte = provider.ReadByte();
        this.pageFlags.ApplyFlags(flagByte);

        if (StreamParser.Verbose)
        {
            System.Console.WriteLine(StringResources.GetString(1601139150) + flagByte.ToString());
        }

        value = new short[2];
        provider.ReadBytes(value);
        this.striping = ByteConverter.ToInt16(value);

        if (StreamParser.Verbose)
        {
            System.Console.WriteLine(StringResources.GetString(1601138735) + this.striping.ToString());
        }

        int defaultPixel = this.pageFlags.GetFlag(ModeRegister.DefaultPixelKey);
        int bitmapHeight;

        // A height of -1 takes the bitmap height from the low 15 bits of the striping value, e.g.
        // 0x8010 gives 16.
        if (height == -1)
        {
            bitmapHeight = this.striping & 32767;
        }
        else
        {
            bitmapHeight = height;
        }

        // The new bitmap is filled with the default pixel bit decoded from the flag byte.
        this.bitmap = new Entry(this.width, bitmapHeight, writer, reader, options);
        this.bitmap.Fill(defaultPixel);
    }

    public int GetHeight()
    {
        return this.height;
    }
}
