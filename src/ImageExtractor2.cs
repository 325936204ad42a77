/*
 * Replaces the data of image XObjects on a PDF page with image files found in a directory.
 * ReplacePageImages gathers ImageRef entries through FindImages, which walks the page's XObject
 * resources and nested forms. It takes each image's extension from its last filter name and hands
 * each image to ReplaceImageData. That method picks the first existing file among three suffixes,
 * stores it either as JPEG under DCTDecode or as Flate-compressed RGB rows with PNG predictor
 * bytes, and rewrites the stream dictionary to match. The visited-object set is shared across
 * calls on one instance, so objects seen on one page are skipped on later pages.
 */
using System;
using System.Linq;
using iTextSharp.text.pdf;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.util.zlib;
using System.Threading.Tasks;

internal sealed class ImageExtractor2
{
    private readonly bool _recursive;
    /// <summary>
    /// Compared against the last filter name as PdfName.ToString renders it; matching images are
    /// skipped.
    /// </summary>
    private readonly string[] unsupportedFilters = { StringResources.GetString(1601128912), StringResources.GetString(1601128949) };
    private readonly HashSet<PdfObject> parsedPdfObjects = new HashSet<PdfObject>();

    /// <summary>
    /// The parameterless constructor turns on duplicate skipping for top-level resource entries.
    /// </summary>
    internal ImageExtractor2() => _recursive = true;

    internal ImageExtractor2(bool recursive)
    {
        _recursive = recursive;
    }

    /// <summary>
    /// The key's own value is compared as stored; array entries are resolved through
    /// GetDirectObject first. A missing key or any other value gives an empty list, and for Filter
    /// [/FlateDecode /DCTDecode] with NAME both names come back in order.
    /// </summary>
    internal IList<PdfObject> CollectObjects(PdfDictionary dict, PdfName key, int type)
    {
        PdfArray array;
        var pdfObjectList = new List<PdfObject>();
        var pdfObject = dict.Get(key);
        if (pdfObject != null)
        {
            if (pdfObject.Type == type)
            {
                pdfObjectList.Add(pdfObject);
            }
            else if (pdfObject.Type == PdfObject.ARRAY)
            {
                for (var index = 0; index < (array = (PdfArray)pdfObject).Size; index++)
                {
                    pdfObject = array.GetDirectObject(index);
                    if (pdfObject != null && pdfObject.Type == type)
                    {
                        pdfObjectList.Add(pdfObject);
                    }
                }
            }
        }

        return pdfObjectList;
    }

    private void FindImages(PdfDictionary resources, List<ImageRef> imageList, bool processFormXObject,
        string objPath)
    {
        if (resources == null)
            return;
        foreach (var keyValuePair in resources)
        {
            // Only with _recursive are top-level entries checked against the visited set; nested
            // form entries below are always checked.
            if (_recursive && !parsedPdfObjects.Add(keyValuePair.Value))
                continue;
            // Entries keyed Smask or Mask are passed over, so masks are not collected as images.
            if (!PdfName.Smask.Equals(keyValuePair.Key) && !PdfName.Mask.Equals(keyValuePair.Key))
            {
                var pdfObject1 = PdfReader.GetPdfObject(keyValuePair.Value);
                if (pdfObject1 is PrStream prStream)
                {
                    var asName = prStream.GetAsName(PdfName.Subtype);
                    if (PdfName.Image.Equals(asName))
                    {
                        // Only images reached through an indirect reference are collected. The
                        // path is the key appended to objPath, e.g. /Im1, or /Fm1/Im0 inside a
                        // form whose Name entry is /Fm1.
                        if (keyValuePair.Value is PrIndirectReference)
                        {
                            var str = objPath + keyValuePair.Key?.ToString();
                            imageList.Add(new ImageRef(prStream, str));
                        }
                    }
                    else if (PdfName.Form.Equals(asName))
                    {
                        // A form without a Resources XObject dictionary contributes nothing, and
                        // continue also skips the nested search further down for this entry.
                        var asDict = PdfExtensions.GetTyped<PdfDictionary>(prStream, new[] { PdfName.Resources, PdfName.Xobject });
                        if (asDict == null)
                            continue;
                        var newPath = objPath + prStream.GetAsName(PdfName.Name)?.ToString();
                        foreach (var keyValuePair2 in asDict)
                        {
                            if (!parsedPdfObjects.Add(keyValuePair2.Value))
                                continue;
                            prStream = PdfReader.GetPdfObject(keyValuePair2.Value) as PrStream;
                            // A non-stream entry is treated as a resource dictionary and searched
                            // only when processFormXObject is set.
                            if (prStream == null)
                            {
                                if (!processFormXObject)
                                    continue;
                                FindImages(PdfReader.GetPdfObject(keyValuePair2.Value) as PdfDictionary, imageList, true, newPath);
                                continue;
                            }

                            var pdfName1 = prStream.GetAsName(PdfName.Subtype);
                            if (PdfName.Image.Equals(pdfName1))
                            {
                                if (!(keyValuePair2.Value is PrIndirectReference))
                                    continue;
                                var str = newPath + keyValuePair2.Key;
                                imageList.Add(new ImageRef(prStream, str));
                            }
                            else
                            {
                                // At the top level only nested forms are descended into. In nested
                                // calls every non-image stream is searched as its own dictionary,
                                // with processFormXObject set.
                                if (!processFormXObject && !PdfName.Form.Equals(pdfName1))
                                    continue;
                                FindImages(prStream, imageList, true, newPath);
                            }
                        }
                    }
                }

                // Reached only in nested calls, where every dictionary or stream value, image
                // streams included, is searched again as a resource dictionary with the path reset
                // to empty.
                if ((pdfObject1.Type == PdfObject.DICTIONARY ||
                     pdfObject1.Type == PdfObject.STREAM) & processFormXObject)
                {
                    FindImages(pdfObject1 as PdfDictionary, imageList, true, string.Empty);
                }
            }
        }
    }

    internal int ReplacePageImages(PdfReader reader, int page, string directoryName)
    {
        // The page's Resources then XObject dictionary; a page without one yields 0.
        var pageResources = PdfExtensions.GetTyped<PdfDictionary>(reader.GetPageNRelease(page), new[] { PdfName.Resources, PdfName.Xobject });
        if (pageResources == null)
            return 0;
        var imageList = new List<ImageRef>();
        FindImages(pageResources, imageList, false, string.Empty);
        var result = 0;
        foreach (var imageRef in imageList)
        {
            var stream = imageRef.stream;
            string fileExName;
            var pdfName = stream.GetAsNumber(PdfName.LENGTH);
            if (pdfName == null)
                continue;
            var pdfNameList = CollectObjects(stream, PdfName.Filter, PdfObject.NAME);
            // The last filter decides the extension. For [/FlateDecode /DCTDecode] it is
            // /DCTDecode, which Substring(1) below turns into DCTDecode.
            fileExName = pdfNameList.Count > 0
                ? ((pdfNameList[pdfNameList.Count - 1] as PdfName) ?? PdfName.Default).ToString()
                : StringResources.GetString(1601128774);
            if (fileExName == null || unsupportedFilters.Contains(fileExName))
                continue;
            imageRef.extension = fileExName.Substring(1);
            if (!ReplaceImageData(reader, directoryName, page, imageRef))
                continue;
            ++result;
        }
        return result;
    }

    /// <summary>
    /// Builds a file name from the page, the sanitised path, the extension and one of three
    /// suffixes, trying the suffixes in a fixed order. If no file is found it returns false and
    /// leaves the stream unchanged.
    /// </summary>
    private bool ReplaceImageData(PdfReader reader, string directory,
        int page, ImageRef imageRef)
    {
        var stream = imageRef.stream;
        string fileExName;
        // Slashes and other characters a file name cannot hold would leave the folder, so they
        // become underscores in the file name, as in the export.
        var fileName = ImageInfo.ToFileName(imageRef.name.Replace('/', '_'));
        fileExName = StringResources.GetString(1601128490);

        var path = Path.Combine(
            directory,
            string.Format(StringResources.GetString(1601129680), page, fileName, imageRef.extension, fileExName));
        if (!File.Exists(path))
        {
            fileExName = StringResources.GetString(1601133550);
            path = Path.Combine(
                directory,
                string.Format(StringResources.GetString(1601129680), page, fileName, imageRef.extension, fileExName));
            if (!File.Exists(path))
            {
                fileExName = StringResources.GetString(1601128508);
                path = Path.Combine(
                    directory,
                    string.Format(StringResources.GetString(1601129680), page, fileName, imageRef.extension, fileExName));
                if (!File.Exists(path))
                    return false;
            }
        }

        var memoryStream = new MemoryStream();
        if (fileExName == StringResources.GetString(1601128490))
        {
            // Files at quality 30 or below are stored byte for byte; higher values are decoded and
            // re-encoded at that quality. ImageRef entries built by ReplacePageImages keep quality
            // 0 and so take this branch.
            if (imageRef.quality <= 30)
            {
                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    var length = (int)fileStream.Length;
                    var data = new byte[length];
                    fileStream.Position = 0L;
                    fileStream.Read(data, 0, length);
                    memoryStream = new MemoryStream(data);
                }
            }
            else
            {
                Bitmap image = null;
                try
                {
                    using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        // A file that cannot be read as a Bitmap, including a failed cast, throws
                        // inside the try and makes the method return false.
                        image = (Bitmap)System.Drawing.Image.FromStream(fileStream);
                    }
                }
                catch
                {
                    return false;
                }

                if (image == null)
                {
                    return false;
                }

                var encoderParams = new EncoderParameters(1);
                var param = new EncoderParameter(Encoder.Quality, (long)imageRef.quality);
                encoderParams.Param[0] = param;
                var encoder = GetEncoder(StringResources.GetString(1601127204));
                image.Save(memoryStream, encoder, encoderParams);
            }

            var bytes = memoryStream.ToArray();
            // The colour space follows the JPEG's component count: 1 grey, 4 CMYK, else RGB.
            var components = new iTextSharp.text.Jpeg(bytes).Colorspace;
            // Passing false stores the bytes without further compression, since DCTDecode already
            // describes them.
            stream.SetData(bytes, false);
            stream.Put(PdfName.Filter, PdfName.Dctdecode);
            stream.Put(PdfName.Colorspace, components == 1 ? PdfName.Devicegray : components == 4 ? PdfName.Devicecmyk : PdfName.Devicergb);
            stream.Put(PdfName.Bitspercomponent, new PdfNumber(8));
            stream.Put(PdfName.LENGTH, new PdfNumber(bytes.Length));
            // Decode parameters left from the previous filter would not apply to DCTDecode, so
            // they are dropped.
            stream.Remove(PdfName.Decodeparms);
        }
        else if (fileExName == StringResources.GetString(1601133550))
        {
            Bitmap image = null;
            try
            {
                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    var sourceImage = (Bitmap)System.Drawing.Image.FromStream(fileStream);
                    // Redrawing into a 24-bit RGB bitmap turns palette, grey or alpha formats into
                    // three bytes per pixel for GetPixels.
                    image = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format24bppRgb);
                    using (var graphic = Graphics.FromImage(image))
                    {
                        graphic.DrawImage(sourceImage, new Rectangle(0, 0, sourceImage.Width, sourceImage.Height));
                    }

                    sourceImage.Dispose();
                }
            }
            catch
            {
                return false;
            }

            if (image == null)
            {
                return false;
            }

            var width = image.Width;
            var height = image.Height;
            var intValue1 = stream.GetAsNumber(PdfName.Width).IntValue;
            var intValue2 = stream.GetAsNumber(PdfName.Height).IntValue;
            // The replacement must match the stream's declared Width and Height; otherwise the
            // stream is left as it was.
            if (intValue1 != width || intValue2 != height)
                return false;
            var pixels = GetPixels(image);
            image.Dispose();
            var deflatedStream = new MemoryStream();
            // Level -1 is zlib's default compression. Close must run before ToArray so the final
            // deflate block and checksum reach the buffer.
            Stream destination = new ZDeflaterOutputStream(deflatedStream, -1);
            destination.Write(pixels, 0, pixels.Length);
            destination.Close();
            var bytes = deflatedStream.ToArray();
            stream.SetData(bytes, false);
            stream.Put(PdfName.Colorspace, PdfName.Devicergb);
            stream.Put(PdfName.Bitspercomponent, new PdfNumber(8));
            stream.Put(PdfName.Filter, PdfName.Flatedecode);
            stream.Put(PdfName.LENGTH, new PdfNumber(bytes.Length));
            // Predictor 10 tells readers that each row starts with a PNG filter-type byte, which
            // GetPixels sets to 0, meaning none. For width 2 a row is 1 + 6 = 7 bytes.
            var pdfDictionary = new PdfDictionary();
            pdfDictionary.Put(PdfName.Columns, new PdfNumber(width));
            pdfDictionary.Put(PdfName.Colors, new PdfNumber(3));
            pdfDictionary.Put(PdfName.Bitspercomponent, new PdfNumber(8));
            pdfDictionary.Put(PdfName.Predictor, new PdfNumber(10));
            stream.Put(PdfName.Decodeparms, pdfDictionary);
        }

        return true;
    }

    /// <summary>
    /// Linear search over the installed GDI+ encoders; the first with an exactly equal MIME type
    /// wins, otherwise null.
    /// </summary>
    private static ImageCodecInfo GetEncoder(string mimeType)
    {
        foreach (var imageEncoder in ImageCodecInfo.GetImageEncoders())
        {
            if (imageEncoder.MimeType == mimeType)
                return imageEncoder;
        }

        return null;
    }

    /// <summary>
    /// Copies a packed RGB raster while inserting a zero filter byte before each row. For width 2
    /// and height 2 the 12 input bytes become 14, with the second row starting at index 7.
    /// </summary>
    private byte[] AddPngFilterHeaders(byte[] raster, int width, int height)
    {
        var numArray = new byte[raster.Length + height];
        var length1 = width * 3;
        for (var index1 = 0; index1 < height; ++index1)
        {
            var index2 = index1 * length1;
            var index3 = index1 * length1 + index1;
            numArray[index3] = 0;
            for (var index4 = 0; index4 < length1 - 2; index4 += 3)
            {
                numArray[index3 + 1 + index4] = raster[index2 + index4];
                numArray[index3 + 1 + index4 + 1] = raster[index2 + index4 + 1];
                numArray[index3 + 1 + index4 + 2] = raster[index2 + index4 + 2];
            }
        }

        return numArray;
    }

    private unsafe byte[] GetPixels(Bitmap image)
    {
        var converter = new BgrRowConverter();
        var imageWidth = image.Width;
        var imageHeight = image.Height;
        // bytesPerPixel comes from the pixel format's bit size, which is 3 for the 24bpp bitmap
        // passed in here. The output holds three bytes per pixel plus one filter byte per row.
        converter.bytesPerPixel = Image.GetPixelFormatSize(image.PixelFormat) / 8;
        converter.rowLength = imageWidth * converter.bytesPerPixel;
        var bitmapData = image.LockBits(
            new Rectangle(0, 0, imageWidth, imageHeight), ImageLockMode.ReadOnly,
            image.PixelFormat);
        // Source rows are stride bytes apart, which can exceed the row's pixel bytes because GDI+
        // pads rows to a four-byte boundary.
        converter.stride = bitmapData.Stride;
        var rgb = new byte[imageWidth * imageHeight * 3 + imageHeight];
        try
        {
            converter.sourceRow = (byte*)bitmapData.Scan0;
            // The output array stays pinned while Parallel.For runs, and it returns only after
            // every row is done. Each row writes its own output range.
            fixed (byte* numPtr1 = rgb)
            {
                converter.targetRow = numPtr1;
                Parallel.For(0, imageHeight, converter.ConvertRow);
            }
        }
        finally
        {
            image.UnlockBits(bitmapData);
        }

        return rgb;
    }

    private sealed class BgrRowConverter
    {
        public int stride;
        public int rowLength;
        public int bytesPerPixel;
        public unsafe byte* sourceRow;
        public unsafe byte* targetRow;

        internal unsafe void ConvertRow(int rowIndex)
        {
            var byteSource = sourceRow + rowIndex * stride;
            // Output row r starts at r * rowLength + r, one filter byte per earlier row; with
            // width 4 and 3 bytes per pixel, row 2 starts at 26.
            var destination = targetRow + rowIndex * rowLength + rowIndex;
            destination[0] = 0;
            var index = 0;
            while (index < rowLength)
            {
                // GDI+ keeps 24-bit pixels in blue, green, red order; they are written out as red,
                // green, blue.
                var blue = byteSource[index];
                var green = byteSource[index + 1];
                var red = byteSource[index + 2];
                destination[1 + index] = red;
                destination[1 + index + 1] = green;
                destination[1 + index + 2] = blue;
                index += bytesPerPixel;
            }
        }
    }

    /// <summary>
    /// Swaps each pixel to red, green, blue like BgrRowConverter, but packs rows rowLength apart
    /// with no filter bytes.
    /// </summary>
    private sealed class RgbRowConverter
    {
        public int stride;
        public int rowLength;
        public int bytesPerPixel;
        public unsafe byte* sourcePixels;
        public unsafe byte* targetPixels;

        internal unsafe void ConvertRow(int rowIndex)
        {
            var byteSource = sourcePixels + rowIndex * stride;
            var destination = targetPixels + rowIndex * rowLength;
            var num = 0;
            var index = 0;
            while (index < rowLength)
            {
                var blue = byteSource[index];
                var green = byteSource[index + 1];
                var red = byteSource[index + 2];
                destination[num++] = red;
                destination[num++] = green;
                destination[num++] = blue;
                index += bytesPerPixel;
            }
        }
    }

    internal sealed class ImageRef
    {
        internal PrStream stream;
        internal string name;
        internal int quality;
        /// <summary>
        /// Set by ReplacePageImages from the last filter name without its first character; stays
        /// empty until then.
        /// </summary>
        internal string extension = string.Empty;

        internal ImageRef(PrStream stream, string name, int quality = 0)
        {
            this.stream = stream;
            this.name = name;
            this.quality = quality;
        }
    }
}
