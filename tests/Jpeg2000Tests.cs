using System;
using System.Drawing;
using System.IO;
using Xunit;

// J4: JPEG 2000 files opened through the window, which extracts the native library and decodes
// through ImageDecoder. data/gray.j2k is an 8x6 gray codestream, data/color.jp2 an 8x6 RGB JP2 file.
public class Jpeg2000Tests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "jp2-" + Guid.NewGuid().ToString("N"));

    public Jpeg2000Tests()
    {
        Directory.CreateDirectory(dir);
        // The window extracts the native library under Application.StartupPath, which under the test
        // host is the host's folder rather than Program.exe's: load it from there, as the program does.
        Environment.CurrentDirectory = System.Windows.Forms.Application.StartupPath;
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private Bitmap Open(string data, string name)
    {
        string path = Path.Combine(dir, name);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", data), path);
        using (var form = FormDriver.Open())
        {
            FormDriver.Call(form, "LoadImage", path);
            Assert.StartsWith("耗时:", FormDriver.Label(form));
            return new Bitmap(FormDriver.Picture(form));
        }
    }

    [Fact]
    public void OpensAGrayCodestreamWithItsGrayLevels()
    {
        Bitmap shown = Open("gray.j2k", "gray.jb2");
        Assert.Equal(new Size(8, 6), shown.Size);
        for (int y = 0; y < 6; y++)
            for (int x = 0; x < 8; x++)
            {
                int level = (x * 32 + y * 4) % 256;
                Assert.Equal(Color.FromArgb(level, level, level).ToArgb(), shown.GetPixel(x, y).ToArgb());
            }
    }

    [Fact]
    public void ExtractsTheLibraryAgainWhenItsFolderLacksIt()
    {
        string library = Path.Combine(System.Windows.Forms.Application.StartupPath, "JBIG2Image_x64_jb2", "jbig2decoder.dll");
        Open("gray.j2k", "gray.jb2");
        File.Delete(library);
        Assert.Equal(new Size(8, 6), Open("gray.j2k", "again.jb2").Size);
        Assert.True(File.Exists(library));
    }

    [Fact]
    public void OpensAJp2FileUnderACodestreamNameInItsColours()
    {
        Bitmap shown = Open("color.jp2", "color.jb2");
        Assert.Equal(new Size(8, 6), shown.Size);
        for (int y = 0; y < 6; y++)
            for (int x = 0; x < 8; x++)
                Assert.Equal(Color.FromArgb(x * 30, y * 40, 200 - x * 10).ToArgb(), shown.GetPixel(x, y).ToArgb());
    }

    [Fact]
    public void DataThatIsNotJpeg2000FailsWithoutACrash()
    {
        string path = Path.Combine(dir, "bad.jb2");
        File.WriteAllBytes(path, System.Text.Encoding.ASCII.GetBytes("P5\n2 1\n255\n\u0000\u00ff"));
        using (var form = FormDriver.Open())
        {
            FormDriver.Call(form, "LoadImage", path);
            Assert.Equal("转码失败……", FormDriver.Label(form));
            Assert.Null(FormDriver.Picture(form));
        }
    }
}
