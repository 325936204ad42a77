/*
 * Converts between packed gray bytes (one byte per pixel) and GDI+ bitmaps, and saves several
 * images as one multi-frame file. CreateBitmap and ToGrayBytes lock the bitmap's pixels and pin
 * the managed array. They then hand raw pointers to a small helper object and run one helper call
 * per row through Parallel.For, and each call writes only its own destination row.
 * ToBlackAndWhiteBytes thresholds the output of ToGrayBytes, and ToGrayscale builds its result
 * through CreateGrayscaleBitmap. ConvertTo1Bpp packs pixels into a 1bpp bitmap bit by bit, and
 * SaveMultiFrameTiff drives the GDI+ save, add and flush sequence.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

internal sealed class BitmapUtilities
{
    /// <summary>
    /// Holds the state of one CreateBitmap call so its row methods can be passed to Parallel.For;
    /// the fields are set before the loop and only read by the rows.
    /// </summary>
    private sealed class BitmapRowCopier
    {
        /// <summary>
        /// Bytes between the starts of destination rows, taken from the lock; it can exceed
        /// RowBytes because of row padding.
        /// </summary>
        public int Stride;

        /// <summary>
        /// Pixels per row, and also the step between source rows, since the gray and alpha arrays
        /// have no padding.
        /// </summary>
        public int Width;

        /// <summary>
        /// 3 for the 24bpp result and 4 for the 32bpp result with alpha; CreateBitmap uses it to
        /// pick the row method.
        /// </summary>
        public int BytesPerPixel;

        /// <summary>
        /// Width times BytesPerPixel: the real pixel bytes of one destination row, without the
        /// stride padding.
        /// </summary>
        public int RowBytes;

        /// <summary>
        /// The three pointers are set inside CreateBitmap's lock and fixed blocks and are valid
        /// only there.
        /// </summary>
        public unsafe byte* Destination;

        public unsafe byte* Source;

        public unsafe byte* AlphaSource;

        /// <summary>
        /// Fills one 32bpp row: the gray byte goes into blue, green and red and the matching alpha
        /// byte into the fourth byte. The offset steps through destination bytes by 4, and offset
        /// divided by 4 is the pixel index into both source rows; offset 8 reads pixel 2.
        /// </summary>
        internal unsafe void CopyRowWithAlpha(int row)
        {
            byte* destination = this.Destination + row * this.Stride;
            byte* source = this.Source + row * this.Width;
            byte* alpha = this.AlphaSource + row * this.Width;
            int offset = 0;
            while (offset < this.RowBytes)
            {
                byte value = source[offset / this.BytesPerPixel];
                destination[offset] = value;
                destination[offset + 1] = value;
                destination[offset + 2] = value;
                destination[offset + 3] = alpha[offset / this.BytesPerPixel];
                offset += this.BytesPerPixel;
            }
        }

        /// <summary>
        /// Same walk for the 24bpp case: each pixel's three color bytes get the gray value, and the
        /// padding after RowBytes is left as it is.
        /// </summary>
        internal unsafe void CopyRowGray(int row)
        {
            byte* destination = this.Destination + row * this.Stride;
            byte* source = this.Source + row * this.Width;
            int offset = 0;
            while (offset < this.RowBytes)
            {
                byte value = source[offset / this.BytesPerPixel];
                destination[offset] = value;
                destination[offset + 1] = value;
                destination[offset + 2] = value;
                offset += this.BytesPerPixel;
            }
        }
    }

    /// <summary>
    /// Row worker for 8bpp indexed input in ToGrayBytes: Palette maps each of the 256 indices to a
    /// precomputed gray byte, so each pixel costs one table lookup.
    /// </summary>
    private sealed class PaletteRowConverter
    {
        public byte[] Palette;

        public unsafe byte* Source;

        public unsafe byte* Destination;

        public ConversionLayout Layout;

        internal unsafe void CopyIndexedRow(int row)
        {
            // Source rows advance by the bitmap stride and destination rows by the width, because
            // the output array is packed.
            byte* source = this.Source + row * this.Layout.SourceStride;
            byte* destination = this.Destination + row * this.Layout.DestinationStride;
            int target = 0;
            int offset = 0;
            while (offset < this.Layout.RowLength)
            {
                // The index is a byte, so it always falls inside the 256-entry table; entries past
                // the bitmap's own palette are 0.
                int index = source[offset];
                destination[target] = this.Palette[index];
                target++;
                offset += this.Layout.PixelStep;
            }
        }
    }

    /// <summary>
    /// Row worker for ToGrayBytes when the bitmap is read as 24bpp; it reads blue, green and red in
    /// that memory order and writes one gray byte per pixel.
    /// </summary>
    private sealed class RgbToGrayConverter
    {
        public unsafe byte* Source;

        public unsafe byte* Destination;

        public ConversionLayout Layout;

        internal unsafe void ConvertRowToGray(int row)
        {
            byte* source = this.Source + row * this.Layout.SourceStride;
            byte* destination = this.Destination + row * this.Layout.DestinationStride;
            int target = 0;
            int offset = 0;
            while (offset < this.Layout.RowLength)
            {
                byte blue = source[offset];
                byte green = source[offset + 1];
                byte red = source[offset + 2];
                // Integer weights 38, 75 and 15 add up to 128, so the shift by 7 divides by 128
                // and white stays 255. Red 200, green 100, blue 50 gives 7600 + 7500 + 750 =
                // 15850, and 15850 >> 7 = 123.
                byte gray = (byte)((38 * red + 75 * green + 15 * blue) >> 7);
                destination[target] = gray;
                target++;
                offset += this.Layout.PixelStep;
            }
        }
    }

    /// <summary>
    /// Row geometry shared by the two ToGrayBytes converters: RowLength counts source bytes and
    /// PixelStep is the source bytes per pixel, so each row yields RowLength / PixelStep output
    /// bytes.
    /// </summary>
    private sealed class ConversionLayout
    {
        public int SourceStride;

        public int DestinationStride;

        public int PixelStep;

        public int RowLength;
    }

    /// <summary>
    /// Builds a bitmap from width times height gray bytes with no row padding. If alpha has the
    /// same length as data, the result is 32bpp with per-pixel alpha; with null alpha it is 24bpp
    /// gray. Empty data, a data length other than width times height, or a non-null alpha of
    /// another length throws before any bitmap is made.
    /// </summary>
    internal static unsafe Bitmap CreateBitmap(byte[] data, byte[] alpha, int width, int height)
    {
        BitmapRowCopier copier = new BitmapRowCopier();
        copier.Width = width;
        if (data == null || data.Length == 0)
        {
            throw new ArgumentNullException(StringResources.GetString(1601129015));
        }
        if (data.Length != copier.Width * height)
        {
            throw new ArgumentNullException(StringResources.GetString(1601128969));
        }
        if (alpha != null)
        {
            if (data.Length == 0)
            {
                throw new ArgumentNullException(StringResources.GetString(1601129062));
            }
            if (data.Length != alpha.Length)
            {
                throw new ArgumentNullException(StringResources.GetString(1601129080));
            }
        }
        bool hasAlpha = false;
        if (alpha != null)
        {
            if (alpha.Length != 0 && data.Length == alpha.Length)
            {
                hasAlpha = true;
            }
        }
        Bitmap result;
        if (hasAlpha)
        {
            // The size-only constructor gives 32bpp ARGB, which makes BytesPerPixel 4 below and
            // selects CopyRowWithAlpha.
            result = new Bitmap(copier.Width, height);
        }
        else
        {
            result = new Bitmap(copier.Width, height, PixelFormat.Format24bppRgb);
        }
        // GetPixelFormatSize returns bits, so this comes out as 4 or 3.
        copier.BytesPerPixel = Image.GetPixelFormatSize(result.PixelFormat) / 8;
        copier.RowBytes = copier.Width * copier.BytesPerPixel;
        // The stride can differ from RowBytes, so it is read from the lock rather than computed.
        BitmapData bitmapData = result.LockBits(new Rectangle(0, 0, copier.Width, height), ImageLockMode.WriteOnly, result.PixelFormat);
        copier.Stride = bitmapData.Stride;
        // UnlockBits sits in finally, so a failure during the copy still unlocks the bitmap.
        try
        {
            copier.Destination = (byte*)bitmapData.Scan0;
            // The fixed blocks pin the arrays for the whole Parallel.For, which returns only after
            // every row is done.
            fixed (byte* source = data)
            {
                copier.Source = source;
                if (copier.BytesPerPixel == 4)
                {
                    fixed (byte* alphaSource = alpha)
                    {
                        copier.AlphaSource = alphaSource;
                        Parallel.For(0, height, copier.CopyRowWithAlpha);
                    }
                }
                else
                {
                    Parallel.For(0, height, copier.CopyRowGray);
                }
            }
        }
        finally
        {
            result.UnlockBits(bitmapData);
        }
        return result;
    }

    /// <summary>
    /// Returns a new 1bpp bitmap thresholding each pixel, returns the input itself if it is already
    /// 1bpp, and returns null for 4bpp input. Other formats are read through a 24bpp lock, so each
    /// pixel arrives as B, G, R.
    /// </summary>
    internal static unsafe Bitmap ConvertTo1Bpp(Bitmap bitmap)
    {
        int bitsPerPixel = Image.GetPixelFormatSize(bitmap.PixelFormat);
        if (bitsPerPixel == 1)
        {
            return bitmap;
        }
        if (bitsPerPixel == 4)
        {
            return null;
        }
        // Matches the 24bpp read format of the source lock, not the source bitmap's own format.
        const int bytesPerPixel = 3;
        int width = bitmap.Width;
        int height = bitmap.Height;
        Bitmap result = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);
        Rectangle rectangle = new Rectangle(0, 0, width, height);
        BitmapData sourceData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        BitmapData targetData = result.LockBits(rectangle, ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
        int sourceStride = sourceData.Stride;
        int targetStride = targetData.Stride;
        for (int y = 0; y < height; y++)
        {
            byte* source = (byte*)sourceData.Scan0 + y * sourceStride;
            byte* target = (byte*)targetData.Scan0 + y * targetStride;
            // Pixels fill each output byte from the most significant bit down, so the first of
            // each eight pixels lands in bit 7.
            int bit = 7;
            int accumulator = 0;
            for (int x = 0; x < width; x++)
            {
                // Sets the bit when blue + 2 x green + red reaches 512, about half of the 1020
                // maximum; B 100, G 150, R 120 gives 100 + 300 + 120 = 520, so the bit is set.
                if (*source + (source[1] << 1) + source[2] >= 512)
                {
                    accumulator += 1 << bit;
                }
                // After the eighth pixel the byte is full: it is stored, reset, and the target
                // moves to the next byte.
                if (bit == 0)
                {
                    *target = (byte)accumulator;
                    accumulator = 0;
                    bit = 7;
                    target++;
                }
                else
                {
                    bit--;
                }
                source += bytesPerPixel;
            }
            // A width that is not a multiple of 8 leaves a partial byte, stored with its unused
            // low bits zero; for width 10 the second byte holds two pixels in bits 7 and 6.
            if (bit != 7)
            {
                *target = (byte)accumulator;
            }
        }
        bitmap.UnlockBits(sourceData);
        result.UnlockBits(targetData);
        return result;
    }

    /// <summary>
    /// Returns an 8bpp gray bitmap, or null for a null bitmap. It copies the locked pixels into a
    /// managed array, walks it three bytes per pixel into a packed width times height gray array,
    /// and passes that array to CreateGrayscaleBitmap.
    /// </summary>
    internal static Bitmap ToGrayscale(Bitmap bitmap)
    {
        if (bitmap != null)
        {
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            int width = bitmapData.Width;
            int height = bitmapData.Height;
            int stride = bitmapData.Stride;
            // Bytes after each row's pixel data, skipped so sourceIndex lands on the next row's
            // start; width 10 with stride 32 gives 2.
            int padding = stride - width * 3;
            IntPtr scan = bitmapData.Scan0;
            int size = stride * height;
            int sourceIndex = 0;
            int targetIndex = 0;
            byte[] pixels = new byte[size];
            Marshal.Copy(scan, pixels, 0, size);
            byte[] gray = new byte[width * height];
            int row = 0;
            while (row < height)
            {
                for (int i = 0; i < width; i++)
                {
                    // Bytes come in memory order blue, green, red and are weighted 0.11, 0.59 and
                    // 0.3; the weights add to 1, and the byte cast drops the fraction.
                    double value = pixels[sourceIndex++] * 0.11 + pixels[sourceIndex++] * 0.59 + pixels[sourceIndex++] * 0.3;
                    gray[targetIndex++] = (byte)value;
                }
                sourceIndex += padding;
                row++;
            }
            Marshal.Copy(pixels, 0, scan, size);
            bitmap.UnlockBits(bitmapData);
            return BitmapUtilities.CreateGrayscaleBitmap(gray, width, height);
        }
        return null;
    }

    /// <summary>
    /// Copies a packed width times height gray array into a new 8bpp indexed bitmap, spreading rows
    /// out to the stride. It then installs a palette in which index k is the color k, k, k.
    /// </summary>
    internal static Bitmap CreateGrayscaleBitmap(byte[] data, int width, int height)
    {
        Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
        // Gap between a row's last pixel and the next row start in the locked buffer; skipping it
        // keeps each row aligned to the stride.
        int padding = bitmapData.Stride - bitmapData.Width;
        IntPtr scan = bitmapData.Scan0;
        int size = bitmapData.Stride * bitmapData.Height;
        byte[] pixels;
        pixels = new byte[size];
        int sourceIndex = 0;
        int targetIndex = 0;
        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                pixels[targetIndex++] = data[sourceIndex++];
            }
            targetIndex += padding;
        }
        // One copy of the whole stride-sized buffer; the padding bytes go out as the array's
        // zeros.
        Marshal.Copy(pixels, 0, scan, size);
        bitmap.UnlockBits(bitmapData);
        // ColorPalette has no public constructor, so a palette is taken from a throwaway 1x1 8bpp
        // bitmap.
        Bitmap paletteSource = new Bitmap(1, 1, PixelFormat.Format8bppIndexed);
        ColorPalette palette;
        try
        {
            palette = paletteSource.Palette;
        }
        finally
        {
            paletteSource.Dispose();
        }
        // A straight ramp: a pixel byte of 200 shows as RGB 200, 200, 200.
        for (int k = 0; k < 256; k++)
        {
            palette.Entries[k] = Color.FromArgb(k, k, k);
        }
        // The ramp takes effect only once the palette is assigned back to the bitmap.
        bitmap.Palette = palette;
        return bitmap;
    }

    /// <summary>
    /// One gray byte per pixel, rows back to back (width times height bytes). An 8bpp indexed
    /// bitmap is mapped through its palette; every other format is read as 24bpp B, G, R.
    /// </summary>
    internal static unsafe byte[] ToGrayBytes(Bitmap bitmap)
    {
        int width = bitmap.Width;
        int height = bitmap.Height;
        bool indexed = bitmap.PixelFormat == PixelFormat.Format8bppIndexed;
        byte[] gray = new byte[width * height];
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, indexed ? PixelFormat.Format8bppIndexed : PixelFormat.Format24bppRgb);
        ConversionLayout layout = new ConversionLayout();
        layout.SourceStride = bitmapData.Stride;
        // The output is packed, so its row step equals the width.
        layout.DestinationStride = width;
        layout.PixelStep = indexed ? 1 : 3;
        // Source bytes to walk per row: the width for indexed input, three times the width for
        // RGB.
        layout.RowLength = width * layout.PixelStep;
        try
        {
            fixed (byte* destination = gray)
            {
                if (indexed)
                {
                    PaletteRowConverter converter = new PaletteRowConverter();
                    // Gray per palette entry with the same integer weights as RgbToGrayConverter;
                    // indices past the palette's entry count map to 0.
                    converter.Palette = new byte[256];
                    Color[] entries = bitmap.Palette.Entries;
                    for (int i = 0; i < entries.Length; i++)
                    {
                        converter.Palette[i] = (byte)((38 * entries[i].R + 75 * entries[i].G + 15 * entries[i].B) >> 7);
                    }
                    converter.Source = (byte*)bitmapData.Scan0;
                    converter.Destination = destination;
                    converter.Layout = layout;
                    Parallel.For(0, height, converter.CopyIndexedRow);
                }
                else
                {
                    RgbToGrayConverter converter = new RgbToGrayConverter();
                    converter.Source = (byte*)bitmapData.Scan0;
                    converter.Destination = destination;
                    converter.Layout = layout;
                    Parallel.For(0, height, converter.ConvertRowToGray);
                }
            }
        }
        finally
        {
            bitmap.UnlockBits(bitmapData);
        }
        return gray;
    }

    /// <summary>
    /// The same gray bytes made black and white: below threshold 0, otherwise 255.
    /// </summary>
    internal static byte[] ToBlackAndWhiteBytes(Bitmap bitmap, int threshold)
    {
        byte[] gray = BitmapUtilities.ToGrayBytes(bitmap);
        for (int i = 0; i < gray.Length; i++)
        {
            // With threshold 128, gray 127 becomes 0 and 128 becomes 255; a threshold of 0 or less
            // makes every byte 255, and one above 255 makes every byte 0.
            gray[i] = gray[i] < threshold ? (byte)0 : (byte)255;
        }
        return gray;
    }

    /// <summary>
    /// Linear search of the installed GDI+ encoders by exact MIME type string; returns the first
    /// match and throws if none matches.
    /// </summary>
    private static ImageCodecInfo FindEncoder(string mimeType)
    {
        ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
        for (int i = 0; i < imageEncoders.Length; i++)
        {
            if (imageEncoders[i].MimeType == mimeType)
            {
                return imageEncoders[i];
            }
        }
        throw new Exception(mimeType + StringResources.GetString(1601129126));
    }

    /// <summary>
    /// Saves the first image with MultiFrame, adds each later one with FrameDimensionPage, then
    /// calls SaveAdd with Flush after the last. The compression parameter applies to every frame.
    /// An empty array throws on images[0] before anything is written.
    /// </summary>
    public static void SaveMultiFrameTiff(Image[] images, string fileName, EncoderValue compression)
    {
        Encoder saveFlag = Encoder.SaveFlag;
        EncoderParameters encoderParameters = new EncoderParameters(2);
        encoderParameters.Param[0] = new EncoderParameter(saveFlag, (long)EncoderValue.MultiFrame);
        encoderParameters.Param[1] = new EncoderParameter(Encoder.Compression, (long)compression);
        Image image = images[0];
        int index = 0;
        ImageCodecInfo imageCodecInfo = BitmapUtilities.FindEncoder(StringResources.GetString(1601129105));
        foreach (Image frame in images)
        {
            if (index == 0)
            {
                // The first frame owns the file; every later SaveAdd goes through it.
                image = frame;
                image.Save(fileName, imageCodecInfo, encoderParameters);
            }
            else
            {
                // Only Param[0] is replaced, so the compression entry in Param[1] carries over.
                encoderParameters.Param[0] = new EncoderParameter(saveFlag, (long)EncoderValue.FrameDimensionPage);
                image.SaveAdd(frame, encoderParameters);
            }
            // Checked on every pass, including the first, so a single image is saved and flushed
            // in the same pass.
            if (index == images.Length - 1)
            {
                encoderParameters.Param[0] = new EncoderParameter(saveFlag, (long)EncoderValue.Flush);
                image.SaveAdd(encoderParameters);
            }
            index++;
        }
    }
}
