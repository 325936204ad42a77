using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

public sealed class ImageViewerForm : Form
{
    Bitmap image;
    int Integration;//积分图
    float alpha;//积分图参数
    int Binary; //自安全误差范围
    int Code;//Text Color
    private System.ComponentModel.IContainer components;
    private ToolStrip top;
    private ToolStripButton open;
    private ToolStripButton save;
    private ToolTip tools;
    private Panel main;
    private PictureBox pictureBox;
    private ToolStripSeparator toolStripSeparator;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripLabel label;
    private ToolStripLabel description;
    private NumericUpDown Zoom;
    private TrackBar IntegrationValue;
    private TrackBar AlphaValue;
    private ToolStripButton Convert;
    private ToolStripButton Restore;
    private Label lblIntegration;
    private Label lblAlpha;
    private ComboBox CodeType;
    private CheckBox autoBinary;
    private CheckBox tb_Reverse;
    private ToolStripButton Print;

    public ImageViewerForm()
    {
        InitializeComponent();
        pictureBox.AllowDrop = true;//允许Drop
        IntegrationValue.Value = 20;//初始积分图分块尺寸
        AlphaValue.Value = 10;//初始积分图参数
        SetIntegration(IntegrationValue.Value);
        SetAlpha(AlphaValue.Value / 100f);
        CodeType.SelectedIndex = 0;//初始二值化方法
        if(System.Threading.Thread.CurrentThread.CurrentCulture.Name == "zh-CN") {
            this.Text = "文件解码器【V5.2.6】";
            tb_Reverse.Text = "黑白反色";
            autoBinary.Text = "自动误差";
            lblIntegration.Text = "分块大小";
            lblIntegration.Location = new Point(lblIntegration.Location.X + 8,lblIntegration.Location.Y);
            lblAlpha.Text = "均值占比";
            lblAlpha.Location = new Point(lblAlpha.Location.X - 18,lblAlpha.Location.Y);
            description.Text = "文件：";
        }
        if(IntPtr.Size == 4)//32位软件需要调用32位的dll
            this.Text += "-x86";
        else
            this.Text += "-x64";//默认cpu平台，anycpu，适应64
    }

    private Bitmap GetWorkImg()
    {
        return image;
    }

    private void SetWorkImg(Bitmap img)
    {
        this.image = img;
    }

    private int GetIntegrationValue()
    {
        return Integration;
    }

    private void SetIntegration(int value)
    {
        Integration = value;
    }

    private float GetAlpha()
    {
        return alpha;
    }

    private void SetAlpha(float value)
    {
        alpha = value;
    }

    private int GetBinary()
    {
        return Binary;
    }
    private void SetBinary(int value)
    {
        Binary = value;
    }

    private int GetCode()
    {
        return Code;
    }

    private void SetCode(int value)
    {
        Code = value;
    }

    private void ReinitiImg(ToolStripLabel lable, String str)
    {
        System.Action action = () => { lable.Text = str; this.top.Refresh(); };
        if (!this.Created) return;
        try { this.Invoke(action); } catch { }
    }


    private void LoadImage(string imgpath)
    {
        ReinitiImg(this.description, string.Empty);
        ReinitiImg(this.label, "加载中……");
        string ext = Path.GetExtension(imgpath).ToLower();
        pictureBox.Size = main.Size;

        // 转换耗时
        Stopwatch watch = new Stopwatch();
        // 文件流读取
        if (ext == ".jbg" || ext == ".img")
        {
            byte[] buf = null;
            using (FileStream fs = new FileStream(imgpath, FileMode.Open, FileAccess.Read))
            {
                buf = new byte[fs.Length];
                fs.Read(buf, 0, buf.Length);
            }
            watch.Restart();
            IntPtr flag;
            JBIG2Image Jbig2Image = NativeBridge.Instance.DecodeJbig2(buf, null, out flag);
            if (Jbig2Image != null)
            {
                NativeBitmap image = (NativeBitmap)Marshal.PtrToStructure(Jbig2Image.pixData, typeof(NativeBitmap));
                byte[] bmp = image.ToByteArray();
                NativeBridge.Instance.FreeHandle(flag);
                byte[] buffer = PnmCodec.PrependPbmHeader(bmp, image.Width, image.Height);
                watch.Stop();
                Image lastImage = PnmCodec.DecodePnm(buffer);
                SetWorkImg(new Bitmap(lastImage));//转码为bitmap
                pictureBox.Image = (Image)GetWorkImg().Clone();
                ReinitiImg(this.label, string.Format("耗时:{0:f4}秒.", (float)watch.ElapsedTicks / (float)Stopwatch.Frequency));
            }
            else
            {
                SetWorkImg(null);
                pictureBox.Image = null;
                ReinitiImg(this.label, "转码失败……");
            }
        }
        else if (ext == ".jb2" || ext == ".jb2e" || ext == ".jb2d" || ext == ".jb2g" || ext == ".jbig2" || ext == ".j2" || ext == ".j2e" || ext == ".j2d" || ext == ".j2g")
        {
            string dllpath = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar;
            string sIntPlatform = "JBIG2Image_x64_jb2";
            if (IntPtr.Size == 4)
            {
                sIntPlatform = "JBIG2Image_x86_jb2";                    
            }
            string decrypt = dllpath + sIntPlatform + Path.DirectorySeparatorChar;//固定DLL生存目录
            // 添加释放DLL的操作
            if (!File.Exists(Path.Combine(decrypt, "jbig2decoder.dll")))
            {
                // 如果dll不存在的话
                Directory.CreateDirectory(decrypt);
                string temp = Path.Combine(decrypt, "jbig2decoder.dll");
                if (!File.Exists(temp))
                {
                    string ns = Assembly.GetExecutingAssembly().GetName().Name;
                    using (Stream resFilestream = Assembly.GetExecutingAssembly().
                        GetManifestResourceStream(ns + "." + sIntPlatform + ".jbig2decoder.dll"))
                    using (Stream saveStream = File.Create(temp))
                    {
                        resFilestream.Seek(0, SeekOrigin.Begin);
                        resFilestream.CopyTo(saveStream);
                    }
                }
            }
            ImageType imgtype = ImageType.Jbig2;
            if (ext == ".jb2e") imgtype = ImageType.Jbig2E;
            if (ext == ".jb2d") imgtype = ImageType.Jbig2D;
            if (ext == ".jb2g") imgtype = ImageType.Jbig2G;
            if (ext == ".j2") imgtype = ImageType.Jpeg2000;
            byte[] fileData = File.ReadAllBytes(imgpath);
            // 转码开始计时
            watch.Restart();
            using (ImageDecoder jbig2decoder = new ImageDecoder(fileData))
            {
                bool Boxd = jbig2decoder.LoadImage(imgtype);
                if (!Boxd)
                {
                    Boxd = jbig2decoder.LoadImage(ImageType.Jbig2);
                    if (!Boxd) Boxd = jbig2decoder.LoadImage(ImageType.Jbig2);
                    if (!Boxd) Boxd = jbig2decoder.LoadImage(ImageType.Jbig2E);
                    if (!Boxd) Boxd = jbig2decoder.LoadImage(ImageType.Jbig2D);
                    if (!Boxd) Boxd = jbig2decoder.LoadImage(ImageType.Jbig2G);
                    if (!Boxd) Boxd = jbig2decoder.LoadImage(ImageType.Jpeg2000);
                }
                if (Boxd)
                {
                    // 转码结束计时
                    Bitmap bitmap = jbig2decoder.ToBitmap();
                    watch.Stop();
                    SetWorkImg(new Bitmap(bitmap));
                    pictureBox.Image = (Image)GetWorkImg().Clone();
                    ReinitiImg(this.label, string.Format("耗时:{0:f4}秒.", (float)watch.ElapsedTicks / (float)Stopwatch.Frequency));
                }
                else
                {
                    SetWorkImg(null);
                    pictureBox.Image = null;
                    ReinitiImg(this.label, "转码失败……");
                }
            }
        }
        else if (ext == ".jbp")
        {
            byte[] pageData = null;
            byte[] globalData = null;
            using (FileStream fs = new FileStream(imgpath, FileMode.Open, FileAccess.Read))
            {
                pageData = new byte[fs.Length];
                fs.Read(pageData, 0, pageData.Length);
            }
            string globalPath = Path.GetFileNameWithoutExtension(imgpath);
            globalPath += ".glb";
            globalPath = Path.Combine(Path.GetDirectoryName(imgpath), globalPath);
            if (File.Exists(globalPath))
            {
                using (FileStream fs = new FileStream(globalPath, FileMode.Open, FileAccess.Read))
                {
                    globalData = new byte[fs.Length];
                    fs.Read(globalData, 0, globalData.Length);
                }
            }
            else
            {
                ReinitiImg(this.label, "缺少全局数据文件……");
            }
            if (pageData != null && globalData != null)
            {
                watch.Restart();
                IntPtr flag;
                JBIG2Image Jbig2Image = NativeBridge.Instance.DecodeJbig2(pageData, globalData, out flag);
                if (Jbig2Image != null)
                {
                    NativeBitmap image = (NativeBitmap)Marshal.PtrToStructure(Jbig2Image.pixData, typeof(NativeBitmap));
                    byte[] bmp = image.ToByteArray();
                    NativeBridge.Instance.FreeHandle(flag);
                    byte[] buffer = PnmCodec.PrependPbmHeader(bmp, image.Width, image.Height);
                    watch.Stop();
                    ReinitiImg(this.label, string.Format("耗时:{0:f4}秒.", (float)watch.ElapsedTicks / (float)Stopwatch.Frequency));
                    Image lastImage = PnmCodec.DecodePnm(buffer);
                    SetWorkImg(new Bitmap(lastImage));
                    pictureBox.Image = (Image)GetWorkImg().Clone();
                }
                else
                {
                    SetWorkImg(null);
                    pictureBox.Image = null;
                    ReinitiImg(this.label, "转码失败……");
                }
            }
        }
        else if (ext == ".pbm" || ext == ".pgm" || ext == ".tiff" || ext == ".pnm")
        {
            watch.Restart();
            Image loaded = PnmCodec.LoadImageFile(imgpath);
            SetWorkImg(new Bitmap(loaded));
            pictureBox.Image = (Image)GetWorkImg().Clone();
            watch.Stop();
            ReinitiImg(this.label, string.Format("耗时:{0:f4}秒.", (float)watch.ElapsedTicks / (float)Stopwatch.Frequency));
        }
        else if (ext == ".jbig") // 支持序列化JBIG2文件格式
        {
            string dir = Path.GetDirectoryName(imgpath);
            string file = Path.GetFileNameWithoutExtension(imgpath);
            string output = String.Format(@"{0}{1}{2}{1}", dir, Path.DirectorySeparatorChar, file);
            if (Path.GetPathRoot(dir) == dir) // 根目录
                output = String.Format(@"{0}{1}{2}", dir, file, Path.DirectorySeparatorChar);
            ReinitiImg(this.label, "转换" + Path.GetFileName(imgpath) + "为Tiff文件中...");
            PdfProcessor processor = new PdfProcessor();
            processor.AddProgressHandler(SetDescriptionText);
            watch.Restart();
            string count = processor.ExtractImagesToFolder(imgpath, output);
            watch.Stop();
            int number;
            if (int.TryParse(count, out number))
            {
                if (number == 0)
                    ReinitiImg(this.label, "转码失败……");
                else
                    ReinitiImg(this.label, string.Format("转码成功 共{0}张 耗时:{1:f4}秒.", number, (float)watch.ElapsedTicks / (float)Stopwatch.Frequency));
            }
            else
            {
                ReinitiImg(this.label, "转码失败 ……  原因：" + count);
            }
            ReinitiImg(this.description, string.Empty);
        }
        else
        {
            try
            {
                using (FileStream fs = new FileStream(imgpath, FileMode.Open, FileAccess.Read))
                using (Image image = Image.FromStream(fs))
                    SetWorkImg(new Bitmap(image));
                pictureBox.Image = (Image)GetWorkImg().Clone();
                ReinitiImg(this.label, string.Format("{0}*{1}", pictureBox.Image.Width, pictureBox.Image.Height));
            }
            catch
            {
                SetWorkImg(null);
                pictureBox.Image = null;
                ReinitiImg(this.label, "打开格式不支持……");
                return;
            }
        }
        if (pictureBox.Image != null) //放大比例
        {
            int temp = (int)((float)pictureBox.Size.Width / (float)pictureBox.Image.Width * 100);
            if ((decimal)temp > Zoom.Maximum) temp = (int)Zoom.Maximum;
            if ((decimal)temp < Zoom.Minimum) temp = (int)Zoom.Minimum;
            this.Zoom.Value = (int)temp;
            Zoom_ValueChanged(null, null);
        }
    }

    private void open_Click(object sender, EventArgs e)
    {
        OpenFileDialog fileDialog = new OpenFileDialog();
        fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);//桌面
        fileDialog.Filter = "Image Files(*.bmp;*.img;*.ifm;*.spr;*.jb2;*.jb2e;*.jb2d;*.jb2g;*.jbig2;*.j2;*.j2e;*.j2d;*.j2g;*.jbig;*.pdf;*.jpg;*.jpeg;*.tif;*.tiff;*.gif;*.png)|*.bmp;*.img;*.ifm;*.spr;*.jb2;*.jb2e;*.jb2d;*.jb2g;*.jbig2;*.j2;*.j2e;*.j2d;*.j2g;*.jbig;*.pdf;*.jpg;*.jpeg;*.tif;*.tiff;*.gif;*.png";
        if (fileDialog.ShowDialog() != DialogResult.OK) return;
        Cursor = Cursors.WaitCursor;
        string imgpath = fileDialog.FileName.ToString();
        if (Path.GetExtension(imgpath).ToLower() == ".jbig") // 支持序列化JBIG2文件格式
        {
            Stopwatch watch = new Stopwatch();
            string dir = Path.GetDirectoryName(imgpath);
            string file = Path.GetFileNameWithoutExtension(imgpath);
            string output = String.Format(@"{0}{1}{2}{1}", dir, Path.DirectorySeparatorChar, file);
            string tiffoutput = String.Format(@"{0}{1}{2}", dir, Path.DirectorySeparatorChar, file);
            if (Path.GetPathRoot(dir) == dir)
                output = String.Format(@"{0}{1}{2}", dir, file, Path.DirectorySeparatorChar); // 根目录

            watch.Restart();
            PdfProcessor processor = new PdfProcessor();
            processor.AddProgressHandler(SetDescriptionText);
            string count = processor.ReplaceImagesAndCompress(imgpath, tiffoutput, output);
            watch.Stop();

            int number;
            if (int.TryParse(count, out number))
            {
                if (number == 0)
                    ReinitiImg(this.label, "转码失败……");
                else
                    ReinitiImg(this.label, string.Format("转码成功 共{0}张 耗时:{1:f4}秒.", number, (float)watch.ElapsedTicks / (float)Stopwatch.Frequency));
            }
            else
            {
                ReinitiImg(this.label, "转码失败 ……  原因：" + count);
            }
            ReinitiImg(this.description, string.Empty);
        }
        else
            LoadImage(imgpath);
        Cursor = Cursors.Default;
    }

    private void pictureBox_DragDrop(object sender, DragEventArgs e)
    {
        string path = null;
        if (e.Data.GetDataPresent(DataFormats.FileDrop) && e.Data.GetData(DataFormats.FileDrop) is Array)
            foreach (object o in (Array)e.Data.GetData(DataFormats.FileDrop))
            {
                path = o.ToString();
                if (File.Exists(path)) LoadImage(path);
            }
    }
    private void pictureBox_DragEnter(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
            e.Effect = DragDropEffects.Copy;
        else e.Effect = DragDropEffects.None;
    }

    private void save_Click(object sender, EventArgs e)
    {
        if (pictureBox.Image == null)
        {
            MessageBox.Show("打开文件后才能编码保存......");
            return;
        }
        SaveFileDialog savefile = new SaveFileDialog();
        savefile.Filter = "Image Files(*.jbg;*.bmp;*.tiff;*.jpg;*.gif;*.png)|*.jbg;*.bmp;*.tiff;*.jpg;*.gif;*.png";
        savefile.Title = "编码并保存文件为";
        if (savefile.ShowDialog() != DialogResult.OK) return;
        if (savefile.FileName == string.Empty) return;
        ReinitiImg(this.description, string.Empty);
        ReinitiImg(this.label, string.Empty);
        string s = Path.GetExtension(savefile.FileName);
        if (s == ".jbg")
        {
            Bitmap bitmap = new Bitmap(this.pictureBox.Image);
            byte[] encoder = BitmapUtilities.ToBlackAndWhiteBytes(bitmap, 118);
            bitmap.Dispose();
            int width = this.pictureBox.Image.Width;
            int height = this.pictureBox.Image.Height;
            if (NativeBridge.Instance.EncodeJbig2File(encoder, width, height, savefile.FileName))
                ReinitiImg(this.label, "编码保存 成功……");
            else ReinitiImg(this.label, "文件覆盖保存失败……");
        }
        else if (s == ".tiff")
        {
            Bitmap bitmap = new Bitmap(this.pictureBox.Image);
            byte[] encoder = BitmapUtilities.ToGrayBytes(bitmap);
            bitmap.Dispose();
            byte[] tobmp = PnmCodec.PrependPnmHeader(encoder, this.pictureBox.Image.Width, this.pictureBox.Image.Height);//内存既是位图
            using (FileStream fs = new FileStream(savefile.FileName, FileMode.Create))
                fs.Write(tobmp, 0, tobmp.Length);
        }
        else
        {
            ImageFormatConverter converter = new ImageFormatConverter();
            try
            {
                System.Drawing.Imaging.ImageFormat format = (System.Drawing.Imaging.ImageFormat)converter.
                     ConvertFromString(Path.GetExtension(savefile.FileName).Substring(1).Replace("jpg", "jpeg"));
                this.pictureBox.Image.Save(savefile.FileName, format);
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message, ex.Source); }
        }
    }

    private void Zoom_ValueChanged(object sender, EventArgs e)
    {

        if (pictureBox.Image == null) return;
        float zoom = (float)Zoom.Value;
        this.tools.SetToolTip(this.Zoom, string.Format("缩放比例:{0}%", zoom));
        pictureBox.Size = new System.Drawing.Size(
            (int)(pictureBox.Image.Width * zoom / 100f), (int)(pictureBox.Image.Height * zoom / 100f)
            );
    }


    private void autoBinary_CheckedChanged(object sender, EventArgs e)
    {
        SetBinary(autoBinary.Checked ? 1 : 0);
        Convert_Click(null, null);
    }

    private void checkBox_Reverse_CheckedChanged(object sender, EventArgs e)
    {
        SetCode(tb_Reverse.Checked ? 1 : 0);
        Convert_Click(null, null);
    }

    private void RVNValue_Scroll(object sender, EventArgs e)
    {
        SetIntegration(IntegrationValue.Value);
        this.tools.SetToolTip(this.IntegrationValue, string.Format("R{0} G{0} B{0}", GetIntegrationValue()));
        Convert_Click(null, null);
    }

    private void BinaryValue_Scroll(object sender, EventArgs e)
    {
        SetAlpha(AlphaValue.Value / 100f);
        this.tools.SetToolTip(this.AlphaValue, string.Format("占{0}%", AlphaValue.Value));
        Convert_Click(null, null);
    }

    private void CodeType_SelectedIndexChanged(object sender, EventArgs e)
    {
        Convert_Click(null, null);
    }
    // Reload Image
    private void Restore_Click(object sender, EventArgs e)
    {
        if (GetWorkImg() == null) return;
        pictureBox.Image = (Image)GetWorkImg().Clone();
        pictureBox.Refresh();
    }

    private void Writer(String output)
    {
        pictureBox.Image = (Image)GetWorkImg().Clone();
        byte[] buffer = PnmCodec.PrependPnmHeader(BitmapUtilities.ToGrayBytes((Bitmap)pictureBox.Image), this.pictureBox.Image.Width, this.pictureBox.Image.Height);
        using (FileStream fs = new FileStream(output, FileMode.Create))
            fs.Write(buffer, 0, buffer.Length);
    }

    private void Encoder2Image(string imgPath, string spliter)
    {
        ReinitiImg(this.label, "加载中……");
        Stopwatch watch = new Stopwatch();
        watch.Start();
        int reverse;
        if (this.tb_Reverse.Checked) reverse = 1;
        else reverse = 0;
        NativeInterop.Instance.ConvertToGrayscale(imgPath, PnmCodec.GrayscaleConversion.Mean, GetIntegrationValue(), GetAlpha(), reverse, GetBinary(), spliter);
        watch.Stop();
        ReinitiImg(this.label, string.Format("耗时:{0:f4}秒.", (float)watch.ElapsedTicks / (float)Stopwatch.Frequency));
    }

    private void Convert_Click(object sender, EventArgs e)
    {
        if (GetWorkImg() == null) return;
        if (pictureBox.Image != null) pictureBox.Image.Dispose();
        pictureBox.Image = new Bitmap(GetWorkImg());
        BitmapProcessor((Bitmap)pictureBox.Image);
        pictureBox.Refresh();
    }

    private void BitmapProcessor(Bitmap bitmap)
    {
        IntPtr ptr = IntPtr.Zero;
        BitmapData data = null;
        try
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
            data = bitmap.LockBits(rect, ImageLockMode.ReadWrite, bitmap.PixelFormat);
            ptr = data.Scan0;

            ReinitiImg(this.label, "加载中……");
            Stopwatch watch = new Stopwatch();
            watch.Start();
            NativeInterop.Instance.Binarize(ptr, data.Width, data.Height, data.Stride, GetIntegrationValue(), GetAlpha(), GetCode(), GetBinary(), CodeType.SelectedIndex);
            watch.Stop();
            ReinitiImg(this.label, string.Format("耗时:{0:f4}秒.", (float)watch.ElapsedTicks / (float)Stopwatch.Frequency));
        }
        finally
        {
            if (data != null) bitmap.UnlockBits(data);
        }
    }


    private void Document_Click(object sender, EventArgs e)
    {
        System.Diagnostics.Process.Start("http://docs.example/jbig2img/jbig2img_x64_newVersion/index.html");
    }
    //===============================================Windows FORM=====================================================
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerForm));
        this.top = new System.Windows.Forms.ToolStrip();
        this.open = new System.Windows.Forms.ToolStripButton();
        this.save = new System.Windows.Forms.ToolStripButton();
        this.Convert = new System.Windows.Forms.ToolStripButton();
        this.Restore = new System.Windows.Forms.ToolStripButton();
        this.Print = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.label = new System.Windows.Forms.ToolStripLabel();
        this.description = new System.Windows.Forms.ToolStripLabel();
        this.tools = new System.Windows.Forms.ToolTip(this.components);
        this.main = new System.Windows.Forms.Panel();
        this.pictureBox = new System.Windows.Forms.PictureBox();
        this.Zoom = new System.Windows.Forms.NumericUpDown();
        this.IntegrationValue = new System.Windows.Forms.TrackBar();
        this.AlphaValue = new System.Windows.Forms.TrackBar();
        this.lblIntegration = new System.Windows.Forms.Label();
        this.lblAlpha = new System.Windows.Forms.Label();
        this.CodeType = new System.Windows.Forms.ComboBox();
        this.autoBinary = new System.Windows.Forms.CheckBox();
        this.tb_Reverse = new System.Windows.Forms.CheckBox();
        this.top.SuspendLayout();
        this.main.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.Zoom)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.IntegrationValue)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.AlphaValue)).BeginInit();
        this.SuspendLayout();
        // 
        // top
        // 
        this.top.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.open,
        this.save,
        this.Convert,
        this.Restore,
        this.Print,
        this.toolStripSeparator,
        this.toolStripSeparator1,
        this.label,
        this.description});
        this.top.Location = new System.Drawing.Point(0, 0);
        this.top.Name = "top";
        this.top.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
        this.top.Size = new System.Drawing.Size(1187, 25);
        this.top.TabIndex = 0;
        this.top.Text = "toolStrip1";
        // 
        // open
        // 
        this.open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.open.Image = ((System.Drawing.Image)(resources.GetObject("open.Image")));
        this.open.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.open.Name = "open";
        this.open.Size = new System.Drawing.Size(23, 22);
        this.open.Text = "toolStripButton6";
        this.open.ToolTipText = "打开";
        this.open.Click += new System.EventHandler(this.open_Click);
        // 
        // save
        // 
        this.save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.save.Image = ((System.Drawing.Image)(resources.GetObject("save.Image")));
        this.save.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.save.Name = "save";
        this.save.Size = new System.Drawing.Size(23, 22);
        this.save.Text = "toolStripButton7";
        this.save.ToolTipText = "保存";
        this.save.Click += new System.EventHandler(this.save_Click);
        // 
        // Convert
        // 
        this.Convert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.Convert.Image = ((System.Drawing.Image)(resources.GetObject("Convert.Image")));
        this.Convert.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.Convert.Name = "Convert";
        this.Convert.Size = new System.Drawing.Size(23, 22);
        this.Convert.Text = "toolStripButton2";
        this.Convert.ToolTipText = "转码二值化";
        this.Convert.Click += new System.EventHandler(this.Convert_Click);
        // 
        // Restore
        // 
        this.Restore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.Restore.Image = ((System.Drawing.Image)(resources.GetObject("Restore.Image")));
        this.Restore.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.Restore.Name = "Restore";
        this.Restore.Size = new System.Drawing.Size(23, 22);
        this.Restore.Text = "toolStripButton1";
        this.Restore.ToolTipText = "还原";
        this.Restore.Click += new System.EventHandler(this.Restore_Click);
        // 
        // Print
        // 
        this.Print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.Print.Image = ((System.Drawing.Image)(resources.GetObject("Print.Image")));
        this.Print.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.Print.Name = "Print";
        this.Print.Size = new System.Drawing.Size(23, 22);
        this.Print.Text = "toolStripButton1";
        this.Print.ToolTipText = "还原";
        this.Print.Click += new System.EventHandler(this.Document_Click);
        // 
        // toolStripSeparator
        // 
        this.toolStripSeparator.Name = "toolStripSeparator";
        this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
        // 
        // label
        // 
        this.label.Name = "label";
        this.label.Size = new System.Drawing.Size(228, 22);
        this.label.Text = "双击或菜单栏打开文件";
        // 
        // description
        // 
        this.description.Name = "description";
        this.description.Size = new System.Drawing.Size(0, 22);
        // 
        // main
        // 
        this.main.AllowDrop = true;
        this.main.AutoScroll = true;
        this.main.Controls.Add(this.pictureBox);
        this.main.Dock = System.Windows.Forms.DockStyle.Fill;
        this.main.Location = new System.Drawing.Point(0, 25);
        this.main.Name = "main";
        this.main.Size = new System.Drawing.Size(1187, 629);
        this.main.TabIndex = 3;
        // 
        // pictureBox
        // 
        this.pictureBox.Location = new System.Drawing.Point(0, 0);
        this.pictureBox.Name = "pictureBox";
        this.pictureBox.Size = new System.Drawing.Size(1187, 626);
        this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pictureBox.TabIndex = 2;
        this.pictureBox.TabStop = false;
        this.pictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.pictureBox_DragDrop);
        this.pictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.pictureBox_DragEnter);
        // 
        // Zoom
        // 
        this.Zoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.Zoom.Location = new System.Drawing.Point(1126, 2);
        this.Zoom.Maximum = new decimal(new int[] {
        400,
        0,
        0,
        0});
        this.Zoom.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.Zoom.Name = "Zoom";
        this.Zoom.Size = new System.Drawing.Size(49, 21);
        this.Zoom.TabIndex = 30;
        this.Zoom.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.Zoom.ValueChanged += new System.EventHandler(this.Zoom_ValueChanged);
        // 
        // IntegrationValue
        // 
        this.IntegrationValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.IntegrationValue.AutoSize = false;
        this.IntegrationValue.LargeChange = 3;
        this.IntegrationValue.Location = new System.Drawing.Point(823, 1);
        this.IntegrationValue.Maximum = 200;
        this.IntegrationValue.Minimum = 1;
        this.IntegrationValue.Name = "IntegrationValue";
        this.IntegrationValue.Size = new System.Drawing.Size(129, 22);
        this.IntegrationValue.TabIndex = 11;
        this.IntegrationValue.Value = 1;
        this.IntegrationValue.Scroll += new System.EventHandler(this.RVNValue_Scroll);
        // 
        // AlphaValue
        // 
        this.AlphaValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.AlphaValue.AutoSize = false;
        this.AlphaValue.LargeChange = 3;
        this.AlphaValue.Location = new System.Drawing.Point(985, 1);
        this.AlphaValue.Maximum = 99;
        this.AlphaValue.Minimum = 1;
        this.AlphaValue.Name = "AlphaValue";
        this.AlphaValue.Size = new System.Drawing.Size(124, 22);
        this.AlphaValue.TabIndex = 21;
        this.AlphaValue.Value = 1;
        this.AlphaValue.Scroll += new System.EventHandler(this.BinaryValue_Scroll);
        // 
        // lblIntegration
        // 
        this.lblIntegration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblIntegration.AutoSize = true;
        this.lblIntegration.Location = new System.Drawing.Point(784, 6);
        this.lblIntegration.Name = "lblIntegration";
        this.lblIntegration.Size = new System.Drawing.Size(41, 12);
        this.lblIntegration.TabIndex = 10;
        this.lblIntegration.Text = "块大小";
        // 
        // lblAlpha
        // 
        this.lblAlpha.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblAlpha.AutoSize = true;
        this.lblAlpha.Location = new System.Drawing.Point(972, 7);
        this.lblAlpha.Name = "lblAlpha";
        this.lblAlpha.Size = new System.Drawing.Size(11, 12);
        this.lblAlpha.TabIndex = 20;
        this.lblAlpha.Text = "%";
        // 
        // CodeType
        // 
        this.CodeType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CodeType.FormattingEnabled = true;
        this.CodeType.Items.AddRange(new object[] {
        "梯度纹理法",
        "Bersen均匀法",
        "OTSU方法"});
        this.CodeType.Location = new System.Drawing.Point(550, 3);
        this.CodeType.Name = "CodeType";
        this.CodeType.Size = new System.Drawing.Size(69, 20);
        this.CodeType.TabIndex = 31;
        this.CodeType.SelectedIndexChanged += new System.EventHandler(this.CodeType_SelectedIndexChanged);
        // 
        // autoBinary
        // 
        this.autoBinary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.autoBinary.AutoSize = true;
        this.autoBinary.Location = new System.Drawing.Point(700, 5);
        this.autoBinary.Name = "autoBinary";
        this.autoBinary.Size = new System.Drawing.Size(60, 16);
        this.autoBinary.TabIndex = 34;
        this.autoBinary.Text = "点级潜在错误检测";
        this.autoBinary.UseVisualStyleBackColor = true;
        this.autoBinary.CheckedChanged += new System.EventHandler(this.autoBinary_CheckedChanged);
        // 
        // tb_Reverse
        // 
        this.tb_Reverse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.tb_Reverse.AutoSize = true;
        this.tb_Reverse.Location = new System.Drawing.Point(629, 5);
        this.tb_Reverse.Name = "tb_Reverse";
        this.tb_Reverse.Size = new System.Drawing.Size(66, 16);
        this.tb_Reverse.TabIndex = 33;
        this.tb_Reverse.Text = "前景反色";
        this.tb_Reverse.UseVisualStyleBackColor = true;
        this.tb_Reverse.CheckedChanged += new System.EventHandler(this.checkBox_Reverse_CheckedChanged);
        // 
        // ImageViewerForm
        // 
        this.AllowDrop = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(1187, 654);
        this.Controls.Add(this.autoBinary);
        this.Controls.Add(this.tb_Reverse);
        this.Controls.Add(this.CodeType);
        this.Controls.Add(this.lblAlpha);
        this.Controls.Add(this.lblIntegration);
        this.Controls.Add(this.AlphaValue);
        this.Controls.Add(this.IntegrationValue);
        this.Controls.Add(this.Zoom);
        this.Controls.Add(this.main);
        this.Controls.Add(this.top);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Viewer";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "JBIG2_ENCODER ";
        this.top.ResumeLayout(false);
        this.top.PerformLayout();
        this.main.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.Zoom)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.IntegrationValue)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.AlphaValue)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }


    private void SetDescriptionText(string value)
    {
        ReinitiImg(this.description, value);
    }
}
