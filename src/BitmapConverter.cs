/*
 * Converts 8-bit pixel data, either from a raw byte array or from a GDI+ Bitmap, into a native
 * multi-component image handle. Both methods fill a settings object with default encoder
 * parameters and read subsampling steps and image offsets from it. They then describe each
 * component as unsigned 8-bit with the given width and height, create the image and set its
 * bounds. Finally they copy every source byte into one int per sample in that component's buffer.
 * Both return null when image creation yields null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal static class BitmapConverter
{
    /// <summary>
    /// nBitsPerTotalPixel is used as the channel count and DataLength as the bytes per row. With
    /// bReverseBitmap true the data is interleaved, so channel j of pixel (x, y) sits at
    /// y*DataLength + x*nBitsPerTotalPixel + j. Otherwise each channel has its own plane, starting
    /// at j*DataLength*height.
    /// </summary>
    public unsafe static ImageHandle ConvertBytes(byte[] data, int width, int height, int DataLength, int nBitsPerTotalPixel, bool bReverseBitmap)
    {
        int dx;
        int dy;
        ImageHandle mpPixelSource;
        int j;
        int skipByteCount;
        byte* pPixelSource;
        int ii, jj;
        int* pPixelDest;
        int i;
        uint nBitsPerPixel;

        byte* pPixelByteStart;
        if (data == null)
            throw new ArgumentNullException(StringResources.GetString(1601110974));

        FrameInfo colorSpace = FrameInfo.Srgb;
        // Each channel is copied from one full byte, so every channel has 8 bits of precision.
        nBitsPerPixel = 8;
        // These are the bytes skipped after each row's inner loop. Interleaved rows thus advance
        // by width*nBitsPerTotalPixel + skipByteCount = DataLength, and planar rows by width +
        // skipByteCount.
        skipByteCount = DataLength - (width * nBitsPerTotalPixel);

        // The check only runs when all three are positive; if any is zero, the copy loops below
        // read no bytes.
        if (width > 0 && height > 0 && nBitsPerTotalPixel > 0)
        {
            // These steps mirror exactly how the copy loops move the source pointer per row, per
            // pixel and per channel, so the check covers the farthest byte those loops will read.
            long rowStep = bReverseBitmap ? (long)DataLength : (long)DataLength - (long)width * (nBitsPerTotalPixel - 1);
            long pixelStep = bReverseBitmap ? (long)nBitsPerTotalPixel : 1L;
            long planeStep = bReverseBitmap ? 1L : (long)DataLength * height;
            // A negative stride or row step would move the source pointer backwards, and the
            // last-index test would not catch that.
            if (DataLength < 0 || rowStep < 0)
                throw new ArgumentOutOfRangeException(nameof(DataLength));
            // Interleaved example: width 4, three channels, DataLength 12 and height 2 give 2*1 +
            // 1*12 + 3*3 = 23, so data needs at least 24 bytes.
            long lastIndex = (nBitsPerTotalPixel - 1) * planeStep + (height - 1) * rowStep + (width - 1) * pixelStep;
            if (lastIndex >= data.Length)
                throw new ArgumentOutOfRangeException(nameof(DataLength));
        }

        // Only the settings are disposed here; the image handle created inside is returned to the
        // caller.
        using (NativeSettingsHandle BitStreamInstance = new NativeSettingsHandle())
        {
            // The settings must be filled before the subsampling and image offsets are read from them.
            NativeWrapper.SetDefaultEncoderParameters(BitStreamInstance);
            dx = BitStreamInstance.GetSubsamplingDx();
            dy = BitStreamInstance.GetSubsamplingDy();

            // There is one descriptor per channel, and all of them share the same size, precision
            // and subsampling.
            NativeHandle[] dlaceptr_par = new NativeHandle[nBitsPerTotalPixel];
            for (i = 0; i < nBitsPerTotalPixel; i++)
            {
                dlaceptr_par[i] = new NativeHandle();
                dlaceptr_par[i].SetPrecision(nBitsPerPixel);
                dlaceptr_par[i].SetBitDepth(nBitsPerPixel);
                dlaceptr_par[i].SetSigned(false);
                dlaceptr_par[i].SetDx((uint)dx);
                dlaceptr_par[i].SetDy((uint)dy);
                dlaceptr_par[i].SetWidth((uint)width);
                dlaceptr_par[i].SetHeight((uint)height);
            }

            mpPixelSource = NativeWrapper.CreateImage((uint)nBitsPerTotalPixel, dlaceptr_par, colorSpace);
            if (mpPixelSource == null)
            {
                return null;
            }
            mpPixelSource.SetX0((uint)BitStreamInstance.GetImageOffsetX0());
            mpPixelSource.SetY0((uint)BitStreamInstance.GetImageOffsetY0());
            // This is the last covered column plus one, offset by x0 when it is set.
            // For example, width 100, dx 1 and x0 0 give 100.
            mpPixelSource.SetX1((uint)(mpPixelSource.GetX0() == 0u ? (width - 1) * dx + 1 : (int)mpPixelSource.GetX0() + (width - 1) * dx + 1));
            // This works the same way for rows: height 50, dy 1 and y0 0 give 50.
            mpPixelSource.SetY1((uint)(mpPixelSource.GetY0() == 0u ? (height - 1) * dy + 1 : (int)mpPixelSource.GetY0() + (height - 1) * dy + 1));

            // Pinning data keeps the raw pointers valid for the whole copy.
            fixed (byte* xData = &data[0])
            {
                if (bReverseBitmap == true)
                {
                    for (j = 0; j < nBitsPerTotalPixel; j++)
                    {
                        // The destination is written as ints, one per sample, so each source byte
                        // is widened; the loops write width*height ints per channel.
                        pPixelDest = (int*)mpPixelSource.GetComponents()[j].GetDataPointer().ToPointer();
                        // For interleaved input, channel j begins at byte j and then steps one
                        // whole pixel at a time.
                        pPixelSource = xData + j;
                        for (jj = 0; jj < height; jj++)
                        {
                            for (ii = 0; ii < width; ii++)
                            {
                                *pPixelDest = *pPixelSource;
                                pPixelDest++;
                                pPixelSource += nBitsPerTotalPixel;
                            }
                            pPixelSource += skipByteCount;
                        }
                    }
                }
                else
                {
                    for (j = 0; j < nBitsPerTotalPixel; j++)
                    {
                        pPixelDest = (int*)mpPixelSource.GetComponents()[j].GetDataPointer().ToPointer();
                        // For planar input, each channel's plane starts DataLength*height bytes
                        // after the previous one.
                        pPixelByteStart = xData + j * (DataLength * height);

                        for (jj = 0; jj < height; jj++)
                        {
                            for (ii = 0; ii < width; ii++)
                            {
                                *pPixelDest = *pPixelByteStart;
                                pPixelDest++;
                                pPixelByteStart++;
                            }
                            pPixelByteStart += skipByteCount;
                        }
                    }
                }
            }
        }

        return mpPixelSource;
    }

    /// <summary>
    /// Locks the bitmap read-only in its own pixel format, builds an image the same way
    /// ConvertBytes does, and copies each channel byte by byte. The finally block unlocks the
    /// bitmap on every path, including the early null return.
    /// </summary>
    public unsafe static ImageHandle ConvertBitmap(Bitmap bitmap)
    {
        if (bitmap == null)
            throw new ArgumentNullException(StringResources.GetString(1601110923));

        int width = bitmap.Width;
        int height = bitmap.Height;
        PixelFormat pixelFormat = bitmap.PixelFormat;
        int componentCount;
        FrameInfo colorSpace;

        // Only three formats are accepted. The 8-bit indexed format is copied as its raw index
        // bytes into a single gray component.
        switch (pixelFormat)
        {
            case PixelFormat.Format24bppRgb:
                componentCount = 3;
                colorSpace = FrameInfo.Srgb;
                break;
            case PixelFormat.Format32bppArgb:
                componentCount = 4;
                colorSpace = FrameInfo.Srgb;
                break;
            case PixelFormat.Format8bppIndexed:
                componentCount = 1;
                colorSpace = FrameInfo.Gray;
                break;
            default:
                throw new NotSupportedException();
        }

        // As above, each channel is one full byte: 8 bits of precision.
        uint precision = 8u;
        BitmapData bitmapData = null;
        try
        {
            // Locking in the bitmap's own format keeps the bytes in their stored layout, which the
            // channel offsets below depend on.
            bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, pixelFormat);
            // GDI+ rows are padded to a multiple of four bytes. For example, width 10 at 24 bits
            // per pixel uses 30 bytes in a 32-byte stride, so 2 bytes are skipped per row.
            int skipByteCount = bitmapData.Stride - width * componentCount;
            IntPtr scan0 = bitmapData.Scan0;

            using (NativeSettingsHandle settings = new NativeSettingsHandle())
            {
                NativeWrapper.SetDefaultEncoderParameters(settings);
                int dx = settings.GetSubsamplingDx();
                int dy = settings.GetSubsamplingDy();

                NativeHandle[] componentParams = new NativeHandle[componentCount];
                for (int i = 0; i < componentCount; i++)
                {
                    componentParams[i] = new NativeHandle();
                    componentParams[i].SetPrecision(precision);
                    componentParams[i].SetBitDepth(precision);
                    componentParams[i].SetSigned(false);
                    componentParams[i].SetDx((uint)dx);
                    componentParams[i].SetDy((uint)dy);
                    componentParams[i].SetWidth((uint)width);
                    componentParams[i].SetHeight((uint)height);
                }

                ImageHandle image = NativeWrapper.CreateImage((uint)componentCount, componentParams, colorSpace);
                if (image == null)
                {
                    return null;
                }
                image.SetX0((uint)settings.GetImageOffsetX0());
                image.SetY0((uint)settings.GetImageOffsetY0());
                image.SetX1((uint)(image.GetX0() == 0u ? (width - 1) * dx + 1 : (int)image.GetX0() + (width - 1) * dx + 1));
                image.SetY1((uint)(image.GetY0() == 0u ? (height - 1) * dy + 1 : (int)image.GetY0() + (height - 1) * dy + 1));

                // Source offset c selects byte c of every pixel. For three or four channels, the
                // destination plane is chosen so that the byte order of GDI+ maps onto red, green,
                // blue and alpha.
                for (int c = 0; c < componentCount; c++)
                {
                    IntPtr destPtr;
                    if (componentCount >= 3)
                    {
                        // GDI+ stores pixels as BGR(A); swap blue and red planes
                        if (c == 0)
                            destPtr = image.GetComponents()[2].GetDataPointer();
                        else if (c == 1)
                            destPtr = image.GetComponents()[1].GetDataPointer();
                        else if (c == 2)
                            destPtr = image.GetComponents()[0].GetDataPointer();
                        else
                            destPtr = image.GetComponents()[c].GetDataPointer();
                    }
                    else
                    {
                        destPtr = image.GetComponents()[c].GetDataPointer();
                    }

                    int* pPixelDest = (int*)destPtr.ToPointer();
                    byte* pPixelSource = (byte*)scan0.ToPointer();
                    pPixelSource += c;
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            *pPixelDest = *pPixelSource;
                            pPixelDest++;
                            // Stepping by componentCount moves to the same channel of the next
                            // pixel in the row.
                            pPixelSource += componentCount;
                        }
                        pPixelSource += skipByteCount;
                    }
                }

                // Returning from inside the using disposes the settings, and the finally block
                // still unlocks the bitmap.
                return image;
            }
        }
        finally
        {
            if (bitmapData != null)
            {
                bitmap.UnlockBits(bitmapData);
            }
        }
    }
}
