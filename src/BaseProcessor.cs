/*
 * Abstract base for processors built on one StreamParser: the constructor takes three decoders
 * from it, subclasses implement Execute, ReadFlags reads a signed byte from the same parser, and
 * handler stays null until SetHandler is called.
 */
using System.Windows.Forms;

public abstract class BaseProcessor
{
    protected IHandler handler;

    protected CodeTableDecoder reader;

    protected BlockDecoder writer;

    protected OptionSet options;

    protected StreamParser provider;

    public BaseProcessor(StreamParser parser)
    {
        this.provider = parser;
        this.reader = this.provider.GetHuffmanDecoder();
        this.writer = this.provider.GetArithmeticDecoder();
        this.options = this.provider.GetMmrDecoder();
    }

    public abstract void Execute();

    /// <summary>
    /// Sign-extends one byte: with bit 7 set, OR with -256 fills the high bits, so 0xF0 (240)
    /// becomes -16 while 0x7F stays 127.
    /// </summary>
    protected short ReadFlags()
    {
        short value = this.provider.ReadByte();
        short result = value;
        if ((value & 128) != 0)
        {
            result |= -256;
        }
        return result;
    }

    public IHandler GetHandler()
    {
        return this.handler;
    }

    public void SetHandler(IHandler value)
    {
        this.handler = value;
    }
}
