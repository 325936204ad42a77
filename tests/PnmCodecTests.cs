using System.Drawing;
using System.Resources;
using Xunit;

public class PnmCodecTests
{
    // Two pixels each, the first black and the second white, in every PNM kind.
    [Theory]
    [InlineData("P1\n2 1\n1 0\n")]
    [InlineData("P2\n2 1\n15\n0 15\n")]
    [InlineData("P3\n2 1\n255\n0 0 0 255 255 255\n")]
    [InlineData("P4\n2 1\n\u0080")]
    [InlineData("P5\n2 1\n255\n\u0000\u00ff")]
    [InlineData("P6\n2 1\n255\n\u0000\u0000\u0000\u00ff\u00ff\u00ff")]
    public void DecodesEachKind(string pnm)
    {
        var bitmap = (Bitmap)PnmCodec.DecodePnm(Latin1(pnm));
        Assert.Equal(new Size(2, 1), bitmap.Size);
        Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(1, 0).ToArgb());
    }

    [Theory]
    [InlineData("P2\n#99\n2 1\n15\n15 0\n")]
    [InlineData("P2\n# version 1 2\n2 1\n15\n15 0\n")]
    public void CommentsInTheHeaderAreSkipped(string pnm)
    {
        var bitmap = (Bitmap)PnmCodec.DecodePnm(Latin1(pnm));
        Assert.Equal(new Size(2, 1), bitmap.Size);
        Assert.Equal(255, bitmap.GetPixel(0, 0).R);
    }

    [Theory]
    [InlineData("Q6\n2 1\n255\n")]
    [InlineData("P7\n2 1\n255\n")]
    [InlineData("P5\n0 1\n255\n")]
    public void BadHeadersAreRefused(string pnm)
    {
        // The refusal's text is one of the program's hidden strings.
        Assert.Throws<MissingManifestResourceException>(() => PnmCodec.DecodePnm(Latin1(pnm)));
    }

    private static byte[] Latin1(string text)
    {
        // Code page 28591 maps each char up to U+00FF to a byte of the same value, so the sample
        // bytes pass through unchanged.
        return System.Text.Encoding.GetEncoding(28591).GetBytes(text);
    }
}
