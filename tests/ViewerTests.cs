using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class ViewerTests : IDisposable
{
    /// <summary>
    /// Each test gets its own instance, so each gets a fresh directory, which is deleted
    /// recursively in Dispose.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"));

    public ViewerTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private string Write(string name, Bitmap bitmap, ImageFormat format)
    {
        string path = Path.Combine(dir, name);
        bitmap.Save(path, format);
        return path;
    }

    [Fact]
    public void StartShowsMainsMessageThenTheWindow()
    {
        var opened = new System.Collections.Generic.List<Type>();
        // Each form is closed as soon as it opens. Main must open two, and the last must be
        // ImageViewerForm.
        string message = FormDriver.Answer(() => Program.Main(), f => { opened.Add(f.GetType()); f.Close(); });
        Assert.Contains("encrypted string table", message);
        Assert.Equal(typeof(ImageViewerForm), opened[opened.Count - 1]);
        Assert.Equal(2, opened.Count);
    }

    [Fact]
    public void OpenCommonImageShowsItAndItsSize()
    {
        using (var form = FormDriver.Open())
        {
            string path = Write("a.png", FormDriver.Sample(40, 30), ImageFormat.Png);
            FormDriver.Answer(() => FormDriver.Call(form, "open_Click", null, EventArgs.Empty), FormDriver.Choose(path), form);
            Assert.Equal("40*30", FormDriver.Label(form));
            // This comparison passes only if Sample draws the same pixels on every call for a
            // given size.
            Assert.Equal(FormDriver.Sample(40, 30).GetPixel(20, 10), ((Bitmap)FormDriver.Picture(form)).GetPixel(20, 10));
        }
    }

    [Fact]
    public void OpenUnsupportedFileSaysSo()
    {
        using (var form = FormDriver.Open())
        {
            string path = Path.Combine(dir, "a.xyz");
            File.WriteAllText(path, "not an image");
            FormDriver.Call(form, "LoadImage", path);
            // An unrecognised extension must leave the picture box empty as well as set the label.
            Assert.Equal("打开格式不支持……", FormDriver.Label(form));
            Assert.Null(FormDriver.Picture(form));
        }
    }

    [Fact]
    public void OpenPnmImageShowsItAndTheTimeTaken()
    {
        using (var form = FormDriver.Open())
        {
            string path = Path.Combine(dir, "a.pnm");
            // The samples are two raw pixels, red then blue, after an ASCII header with a maximum
            // of 255.
            File.WriteAllBytes(path, Pnm("P6\n2 1\n255\n", 255, 0, 0, 0, 0, 255));
            var drop = new DataObject(DataFormats.FileDrop, new[] { path });
            // This goes through the drop handler, so the path arrives as a FileDrop string array.
            FormDriver.Call(form, "pictureBox_DragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Assert.StartsWith("耗时:", FormDriver.Label(form));
            var shown = (Bitmap)FormDriver.Picture(form);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), shown.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), shown.GetPixel(1, 0).ToArgb());
        }
    }

    [Fact]
    public void SaveAsJpgWritesAJpeg()
    {
        using (var form = FormDriver.Open())
        {
            FormDriver.Call(form, "LoadImage", Write("a.bmp", FormDriver.Sample(40, 30), ImageFormat.Bmp));
            string target = Path.Combine(dir, "out.jpg");
            string message = FormDriver.Answer(() => FormDriver.Call(form, "save_Click", null, EventArgs.Empty),
                FormDriver.Choose(target), form);
            Assert.Null(message);
            using (var saved = Image.FromFile(target))
            {
                Assert.Equal(ImageFormat.Jpeg, saved.RawFormat);
                Assert.Equal(new Size(40, 30), saved.Size);
            }
        }
    }

    [Fact]
    public void ZoomResizesThePicture()
    {
        using (var form = FormDriver.Open())
        {
            FormDriver.Call(form, "LoadImage", Write("a.png", FormDriver.Sample(40, 30), ImageFormat.Png));
            // The zoom is a percentage: 40 * 2.5 = 100 and 30 * 2.5 = 75.
            FormDriver.Get<NumericUpDown>(form, "Zoom").Value = 250;
            Assert.Equal(new Size(100, 75), FormDriver.Get<PictureBox>(form, "pictureBox").Size);
        }
    }

    [Fact]
    public void OpeningFitsTheZoomToTheWindowWithinItsBounds()
    {
        using (var form = FormDriver.Open())
        {
            FormDriver.Call(form, "LoadImage", Write("a.png", FormDriver.Sample(2, 2), ImageFormat.Png));
            // Fitting a 2x2 image to the window would need a far larger zoom, so the zoom stops at
            // 400, giving 2 * 4 = 8 pixels.
            Assert.Equal(400, FormDriver.Get<NumericUpDown>(form, "Zoom").Value);
            Assert.Equal(new Size(8, 8), FormDriver.Get<PictureBox>(form, "pictureBox").Size);
        }
    }

    [Fact]
    public void RestoreShowsTheLoadedImageAgain()
    {
        using (var form = FormDriver.Open())
        {
            FormDriver.Call(form, "LoadImage", Write("a.png", FormDriver.Sample(40, 30), ImageFormat.Png));
            // Swapping in another image first shows that Restore brings back the loaded image, not
            // whatever is currently shown.
            FormDriver.Get<PictureBox>(form, "pictureBox").Image = new Bitmap(5, 5);
            FormDriver.Call(form, "Restore_Click", null, EventArgs.Empty);
            var shown = (Bitmap)FormDriver.Picture(form);
            Assert.Equal(new Size(40, 30), shown.Size);
            Assert.Equal(FormDriver.Sample(40, 30).GetPixel(30, 20), shown.GetPixel(30, 20));
        }
    }

    [Fact]
    public void SaveWithNoImageAsksToOpenAFileFirst()
    {
        using (var form = FormDriver.Open())
        {
            string message = FormDriver.Answer(() => FormDriver.Call(form, "save_Click", null, EventArgs.Empty),
                f => f.Close(), form);
            Assert.Equal("打开文件后才能编码保存......", message);
        }
    }

    [Fact]
    public void OpenPageWithoutGlobalsFileSaysItIsMissing()
    {
        using (var form = FormDriver.Open())
        {
            string path = Path.Combine(dir, "page.jbp");
            // Four zero bytes with no globals file beside them must produce the missing-data
            // message rather than a decode attempt.
            File.WriteAllBytes(path, new byte[] { 0, 0, 0, 0 });
            FormDriver.Call(form, "LoadImage", path);
            Assert.Equal("缺少全局数据文件……", FormDriver.Label(form));
        }
    }

    [Fact]
    public void OpenPdfRunsToTheFirstHiddenStringAndShowsTheFailure()
    {
        using (var form = FormDriver.Open())
        {
            // data/images.pdf: one page with one 2x1 RGB image.
            string path = Path.Combine(dir, "doc.jbig");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "images.pdf"), path);
            FormDriver.Call(form, "LoadImage", path);
            Assert.Equal("转码失败……", FormDriver.Label(form));
            // The label reports a failure, yet a folder named after the file's stem must still
            // exist beside the file.
            Assert.True(Directory.Exists(Path.Combine(dir, "doc")));
        }
    }

    /// <summary>
    /// The header must be plain ASCII. The samples are appended as raw bytes with no separator.
    /// </summary>
    internal static byte[] Pnm(string header, params byte[] samples)
    {
        byte[] head = System.Text.Encoding.ASCII.GetBytes(header);
        byte[] data = new byte[head.Length + samples.Length];
        head.CopyTo(data, 0);
        samples.CopyTo(data, head.Length);
        return data;
    }
}
