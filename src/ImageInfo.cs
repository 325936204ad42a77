/*
 * Decodes one PDF image stream into bytes for export and records what it learned (size, bit depth,
 * pixel format, colour space, palette, inversion, kind or error) in this instance's fields for the
 * caller to read afterwards. Decode runs DecodeImage, which reads the stream dictionary, resolves
 * the colour space through ReadColorSpace, and either keeps the raw bytes or runs the filter chain
 * through DecodeFilters. It then branches on the last filter name: it wraps CMYK or fax data as a
 * TIFF, guesses a format for plain data, or calls the native JBIG2 decoder. When masks are
 * requested, it decodes the soft or hard mask through a second ImageInfo and writes that mask
 * straight to disk with SaveRawImage. The TRACE symbol keeps the Trace.WriteLine calls in
 * GuessPixelFormat compiled in.
 */
#define TRACE

#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Text;

#endregion using

internal sealed class ImageInfo
{
	internal bool IsExported;

	private string filter;

	private string resourceName;

	/// <summary>
	/// Set by DecodeImage on the CMYK, 1-bit, fax and JBIG2 paths. BuildCcittTiff reads it to pick
	/// the TIFF photometric value, so it must be set before that call.
	/// </summary>
	internal bool IsInverted;

	private string exportedPath;

	private int width;

	private int height;

	private int bitsPerComponent;

	/// <summary>
	/// Starts from the bits-per-component switch in DecodeImage and may be overwritten later by
	/// GuessPixelFormat or Expand2BitSamples.
	/// </summary>
	private PixelFormat pixelFormat;

	private int componentCount;

	private bool isMask;

	private string imageKind;

	private string errorMessage;

	private PdfName colorSpace;

	private PdfName baseColorSpace;

	/// <summary>
	/// Lookup bytes from an Indexed colour space, filled by ReadColorSpace. Expand2BitSamples may
	/// resize it.
	/// </summary>
	private byte[] palette;

	private byte[] iccProfile;

	private int pixelStride;

	/// <summary>
	/// Assigned only by the constructors; every decode step reads the dictionary and bytes from
	/// here.
	/// </summary>
	private RawStreamDictionary sourceStream;

	internal ImageInfo(RawStreamDictionary stream)
	{
		this.SetSourceStream(stream);
		return;
	}

	/// <summary>
	/// Only this constructor records a resource name, and the mask export in DecodeImage builds its
	/// file name from that name.
	/// </summary>
	internal ImageInfo(PdfIndirectReference reference, string name)
	{
		this.SetSourceStream(new RawStreamDictionary(reference));
		this.SetResourceName(name);
		return;
	}

	internal ImageInfo(PrStream stream)
	{
		this.SetSourceStream(new RawStreamDictionary(stream));
		return;
	}

	internal string GetFilter()
	{
		return this.filter;
	}

	internal void SetFilter(string value)
	{
		this.filter = value;
		return;
	}

	internal string GetResourceName()
	{
		return this.resourceName;
	}

	internal void SetResourceName(string value)
	{
		this.resourceName = value;
		return;
	}

	internal string GetExportedPath()
	{
		return this.exportedPath;
	}

	internal void SetExportedPath(string value)
	{
		this.exportedPath = value;
		return;
	}

	internal int GetWidth()
	{
		return this.width;
	}

	internal void SetWidth(int value)
	{
		this.width = value;
		return;
	}

	internal int GetHeight()
	{
		return this.height;
	}

	internal void SetHeight(int value)
	{
		this.height = value;
		return;
	}

	internal int GetBitsPerComponent()
	{
		return this.bitsPerComponent;
	}

	private void SetBitsPerComponent(int value)
	{
		this.bitsPerComponent = value;
		return;
	}

	internal PixelFormat GetPixelFormat()
	{
		return this.pixelFormat;
	}

	private void SetPixelFormat(PixelFormat value)
	{
		this.pixelFormat = value;
		return;
	}

	internal int GetComponentCount()
	{
		return this.componentCount;
	}

	internal void SetComponentCount(int value)
	{
		this.componentCount = value;
		return;
	}

	internal bool GetIsMask()
	{
		return this.isMask;
	}

	internal void SetIsMask(bool value)
	{
		this.isMask = value;
		return;
	}

	internal string GetImageKind()
	{
		return this.imageKind;
	}

	private void SetImageKind(string value)
	{
		this.imageKind = value;
		return;
	}

	internal string GetErrorMessage()
	{
		return this.errorMessage;
	}

	private void SetErrorMessage(string value)
	{
		this.errorMessage = value;
		return;
	}

	internal PdfName GetColorSpace()
	{
		return this.colorSpace;
	}

	private void SetColorSpace(PdfName value)
	{
		this.colorSpace = value;
		return;
	}

	internal PdfName GetBaseColorSpace()
	{
		return this.baseColorSpace;
	}

	private void SetBaseColorSpace(PdfName value)
	{
		this.baseColorSpace = value;
		return;
	}

	internal byte[] GetPalette()
	{
		return this.palette;
	}

	private void SetPalette(byte[] value)
	{
		this.palette = value;
		return;
	}

	internal byte[] GetIccProfile()
	{
		return this.iccProfile;
	}

	private void SetIccProfile(byte[] value)
	{
		this.iccProfile = value;
		return;
	}

	internal int GetPixelStride()
	{
		return this.pixelStride;
	}

	private void SetPixelStride(int value)
	{
		this.pixelStride = value;
		return;
	}

	internal RawStreamDictionary GetSourceStream()
	{
		return this.sourceStream;
	}

	private void SetSourceStream(RawStreamDictionary value)
	{
		this.sourceStream = value;
		return;
	}

	/// <summary>
	/// Widens each 2-bit sample to a 4-bit nibble of the same value, so the output is twice as
	/// long. For example, byte 0xE4 holds the samples 3,2,1,0 and becomes 0x32, 0x10. Row padding
	/// is widened too, so each row stays byte-aligned at double the stride. The palette grows to 48
	/// bytes (16 three-byte entries): existing entries are kept and new ones are zero. The ref
	/// parameter is replaced only at the end.
	/// </summary>
	internal void Expand2BitSamples(ref byte[] data)
	{
		if (this.GetBitsPerComponent() != 2)
		{
			return;
		}
		byte[] expanded = new byte[data.Length << 1];
		int num = 0;
		foreach (byte b in data)
		{
			expanded[num++] = (byte)(((b & 192) >> 2) + ((b & 48) >> 4));
			expanded[num++] = (byte)(((b & 12) << 2) + (b & 3));
		}
		if (this.GetPalette() != null)
		{
			byte[] resized = this.GetPalette();
			Array.Resize(ref resized, 48);
			this.SetPalette(resized);
		}
		this.SetPixelFormat(PixelFormat.Format4bppIndexed);
		this.SetBitsPerComponent(4);
		this.SetColorSpace(PdfName.Devicegray);
		data = expanded;
	}

	/// <summary>
	/// Returns an empty list when the key is missing. A lone value is returned only if it already
	/// has the requested type. Array members are resolved with GetDirectObject, and members of any
	/// other type are dropped.
	/// </summary>
	internal IList<PdfObject> GetObjectsOfType(PdfDictionary dictionary, PdfName key, int type)
	{
		List<PdfObject> list = new List<PdfObject>();
		PdfObject pdfObject = dictionary.Get(key);
		if (pdfObject != null)
		{
			if (pdfObject.Type == type)
			{
				list.Add(pdfObject);
			}
			else if (pdfObject.Type == PdfObject.ARRAY)
			{
				PdfArray pdfArray = pdfObject as PdfArray;
				for (int num = 0; num < pdfArray.Size; num++)
				{
					pdfObject = pdfArray.GetDirectObject(num);
					if (pdfObject != null && pdfObject.Type == type)
					{
						list.Add(pdfObject);
					}
				}
			}
		}
		return list;
	}

	internal byte[] Decode(ImageExportOptions options, int index)
	{
		// Passes itself as the target, so the results land in this instance's fields.
		return this.DecodeImage(this, options, index);
	}

	/// <summary>
	/// All results are written to info, which is this instance for the image itself or a fresh
	/// instance for its mask. The helper methods still run on this.
	/// </summary>
	private byte[] DecodeImage(ImageInfo info, ImageExportOptions options, int index)
	{
		RawStreamDictionary stream = info.GetSourceStream();
		// A default kind is set first, so an early return still leaves a kind in place.
		info.SetImageKind(StringResources.GetString(1601128825));
		info.SetWidth(PdfExtensions.GetIntOrDefault(stream, PdfName.Width, 0));
		info.SetHeight(PdfExtensions.GetIntOrDefault(stream, PdfName.Height, 0));
		PdfArray asArray = (PdfArray)stream.Get(PdfName.Trimbox);
		if (asArray != null)
		{
			new PdfRectangle(float.Parse(asArray[0].ToString(), NumberFormatInfo.InvariantInfo), float.Parse(asArray[1].ToString(), NumberFormatInfo.InvariantInfo), float.Parse(asArray[2].ToString(), NumberFormatInfo.InvariantInfo), float.Parse(asArray[3].ToString(), NumberFormatInfo.InvariantInfo));
		}
		// Images below the option minimums are skipped before any filter work. The method returns
		// null without setting an error message.
		if (info.GetWidth() < options.MinWidth || info.GetHeight() < options.MinHeight)
		{
			return null;
		}
		info.SetBitsPerComponent(PdfExtensions.GetIntOrDefault(stream, PdfName.Bitspercomponent, 1));
		IList<PdfObject> pdfObjects = this.GetObjectsOfType(stream, PdfName.Filter, PdfObject.NAME);
		IList<PdfObject> pdfObjects2 = this.GetObjectsOfType(stream, PdfName.Decodeparms, PdfObject.DICTIONARY);
		// Only the last filter name decides the handling below. When there are no filters, a fixed
		// default name stands in, and DecodeFilters then returns the raw bytes untouched.
		string text = (pdfObjects.Count > 0) ? (pdfObjects[pdfObjects.Count - 1] as PdfName ?? PdfName.Default).ToString() : StringResources.GetString(1601128774);
		// Drops the first character of the name text before storing it as the filter.
		info.SetFilter(text.Substring(1));
		PdfObject directObject = stream.GetDirectObject(PdfName.Colorspace);
		this.ReadColorSpace(directObject, info);
		byte[] data;
		// For CMYK, when the last filter is the name DecodeFilters sends to LzwDecode, the
		// still-encoded bytes are kept so that BuildCmykTiff can wrap them as they are.
		if (PdfName.Devicecmyk.Equals(info.GetColorSpace()) && text == StringResources.GetString(1601128780))
		{
			data = stream.GetRawBytes();
		}
		else
		{
			data = this.DecodeFilters(stream, pdfObjects);
		}
		// Only the last DecodeParms dictionary is used, for the fax and JBIG2 settings read below.
		PdfDictionary dictionary = (pdfObjects2.Count > 0) ? (pdfObjects2[pdfObjects2.Count - 1] as PdfDictionary) : null;
		// Sets an initial guess. Two-bit data is labelled 4bpp because Expand2BitSamples can widen
		// it to nibbles. Values not listed leave the format as it was.
		switch (info.GetBitsPerComponent())
		{
			case 1:
				info.SetPixelFormat(PixelFormat.Format1bppIndexed);
				break;
			case 2:
				info.SetPixelFormat(PixelFormat.Format4bppIndexed);
				break;
			case 4:
				info.SetPixelFormat(PixelFormat.Format4bppIndexed);
				break;
			case 8:
				if (info.GetColorSpace().Equals(PdfName.Devicegray))
				{
					info.SetPixelFormat(PixelFormat.Format8bppIndexed);
				}
				else
				{
					info.SetPixelFormat(PixelFormat.Format24bppRgb);
				}
				break;
			case 16:
				info.SetPixelFormat(PixelFormat.Format48bppRgb);
				break;
		}
		bool inverted = false;
		// For these names and the next pair, DecodeFilters accepts them only as the last filter
		// and leaves the bytes encoded, so only the kind is recorded.
		if (text == StringResources.GetString(1601128867) || text == StringResources.GetString(1601128833))
		{
			info.SetImageKind(StringResources.GetString(1601128490));
		}
		else if (text == StringResources.GetString(1601128882) || text == StringResources.GetString(1601128846))
		{
			info.SetImageKind(StringResources.GetString(1601128503));
		}
		else if (text == StringResources.GetString(1601128780) || text == StringResources.GetString(1601128928) || text == StringResources.GetString(1601128906))
		{
			if (PdfName.Devicecmyk.Equals(info.GetColorSpace()))
			{
				info.SetImageKind(StringResources.GetString(1601128508));
				inverted = this.IsDecodeInverted(stream, inverted);
				if (options.InvertColors)
				{
					inverted = !inverted;
				}
				info.IsInverted = inverted;
				data = this.BuildCmykTiff(info, data, text);
			}
			else
			{
				info.SetImageKind(StringResources.GetString(1601133550));
				// GuessPixelFormat works from the decoded length and may rewrite the bits per
				// component.
				info.SetPixelFormat(this.GuessPixelFormat(data.Length, info));
				if (info.GetPixelFormat() == PixelFormat.Format1bppIndexed)
				{
					inverted = this.IsDecodeInverted(stream, false);
					if (options.InvertColors)
					{
						inverted = !inverted;
					}
					// IsInverted is stored as the opposite of the flag that decides whether the
					// bytes are flipped here.
					info.IsInverted = !inverted;
					if (inverted)
					{
						this.InvertBytes(data);
					}
				}
				else if (info.GetPixelFormat() == PixelFormat.Undefined || info.GetBitsPerComponent() > 8)
				{
					info.SetErrorMessage(StringResources.GetString(1601128457));
					info.SetImageKind(StringResources.GetString(1601128825));
					return null;
				}
			}
		}
		else if (text == StringResources.GetString(1601128912) || text == StringResources.GetString(1601128859))
		{
			info.SetImageKind(StringResources.GetString(1601128508));
			int k = 0;
			if (dictionary != null)
			{
				k = PdfExtensions.GetIntOrDefault(dictionary, PdfName.K, 0);
				inverted = PdfExtensions.GetBoolOrDefault(dictionary, PdfName.Blackis1, false);
				PdfExtensions.GetBoolOrDefault(dictionary, PdfName.Encodedbytealign, false);
				PdfExtensions.GetBoolOrDefault(dictionary, PdfName.Endofblock, true);
				PdfExtensions.GetBoolOrDefault(dictionary, PdfName.Endofline, false);
			}
			inverted = this.IsDecodeInverted(stream, inverted);
			if (options.InvertColors)
			{
				inverted = !inverted;
			}
			info.IsInverted = inverted;
			// BuildCcittTiff writes BitsPerSample from the value read from the stream, because
			// bits are forced to 1 only on the lines after this call.
			data = this.BuildCcittTiff(info, data, k);
			info.SetPixelFormat(PixelFormat.Format1bppIndexed);
			info.SetBitsPerComponent(1);
		}
		else if (text == StringResources.GetString(1601128949))
		{
			info.SetImageKind(StringResources.GetString(1601128544));
			inverted = false;
			if (dictionary != null)
			{
				inverted = PdfExtensions.GetBoolOrDefault(dictionary, PdfName.Blackis1, false);
			}
			inverted = this.IsDecodeInverted(stream, inverted);
			if (options.InvertColors)
			{
				inverted = !inverted;
			}
			info.IsInverted = inverted;
			// With no JBIG2Globals stream, an empty array is passed to the decoder.
			byte[] globals = new byte[0];
			if (dictionary != null)
			{
				PdfIndirectReference globalsReference = dictionary.GetAsIndirectObject(PdfName.Jbig2Globals);
				if (globalsReference != null)
				{
					PrStream globalsStream = PdfReader.GetPdfObjectRelease(globalsReference) as PrStream;
					if (globalsStream != null)
					{
						globals = PdfReader.GetStreamBytes(globalsStream);
					}
				}
			}
			IntPtr handle;
			// The native result is marshalled into a NativeBitmap and copied out by ToByteArray.
			// The handle is freed only after that managed copy exists.
			data = ((NativeBitmap)Marshal.PtrToStructure(NativeBridge.Instance.DecodeJbig2(globals, data, out handle).pixData, typeof(NativeBitmap))).ToByteArray();
			NativeBridge.Instance.FreeHandle(handle);
			if (inverted)
			{
				this.InvertBytes(data);
			}
			info.SetPixelFormat(PixelFormat.Format1bppIndexed);
			info.SetBitsPerComponent(1);
		}
		else if (text == StringResources.GetString(1601128774))
		{
			info.SetImageKind(StringResources.GetString(1601128544));
		}
		else
		{
			info.SetImageKind(StringResources.GetString(1601128825));
			info.SetErrorMessage(StringResources.GetString(1601128557) + text);
			return null;
		}
		if (options.ExportMask)
		{
			PrStream maskStream;
			// SMask is tried first. A Mask that is not a stream, such as a colour-key array,
			// yields null and no mask is written.
			if ((maskStream = stream.GetAsStream(PdfName.Smask) as PrStream) != null || (maskStream = stream.GetAsStream(PdfName.Mask) as PrStream) != null)
			{
				ImageInfo maskInfo = new ImageInfo(maskStream);
				// The mask is decoded with new options in which only InvertColors is set, to the
				// opposite of InvertMask. Its bytes go only to the mask file, and the method still
				// returns the main image data.
				byte[] maskData = this.DecodeImage(maskInfo, new ImageExportOptions
				{
					InvertColors = !options.InvertMask
				}, index);
				if (maskData != null)
				{
					string text2 = info.GetResourceName().ToString();
					text2 = ToFileName(text2.Replace('/', '_'));
					string exportPath = Path.Combine(options.ExportPath, string.Format(StringResources.GetString(1601128520), index, text2));
					this.SaveRawImage(maskInfo.GetWidth(), maskInfo.GetHeight(), maskInfo.GetBitsPerComponent(), maskData, exportPath);
				}
			}
		}
		return data;
	}

	/// <summary>
	/// Builds a one-strip TIFF: an 8-byte header, a 2-byte entry count, 10 entries of 12 bytes and
	/// a 4-byte next-directory offset. That is 8+2+120+4 = 134 bytes, which is why the strip offset
	/// and the extra capacity are both 134.
	/// </summary>
	private byte[] BuildCmykTiff(ImageInfo info, byte[] data, string filter)
	{
		using (MemoryStream memoryStream = new MemoryStream(134 + data.Length))
		{
			// The byte-order mark matches the machine, because BitConverter writes every later
			// field in machine order.
			memoryStream.Write(BitConverter.GetBytes(BitConverter.IsLittleEndian ? (short)18761 : (short)19789), 0, 2);
			memoryStream.Write(BitConverter.GetBytes(42u), 0, 2);
			memoryStream.Write(BitConverter.GetBytes(8u), 0, 4);
			memoryStream.Write(BitConverter.GetBytes(10u), 0, 2);
			this.WriteTiffTag(memoryStream, TiffTag.SUBFILETYPE, TiffType.LONG, 1u, 0u);
			this.WriteTiffTag(memoryStream, TiffTag.IMAGEWIDTH, TiffType.LONG, 1u, (uint)info.GetWidth());
			this.WriteTiffTag(memoryStream, TiffTag.IMAGELENGTH, TiffType.LONG, 1u, (uint)info.GetHeight());
			this.WriteTiffTag(memoryStream, TiffTag.BITSPERSAMPLE, TiffType.SHORT, 1u, (uint)info.GetBitsPerComponent());
			// Compression 5 (LZW) is chosen when the filter text contains the resource substring,
			// and 1 (none) otherwise. Photometric 5 below marks the samples as separated CMYK
			// inks.
			if (filter.Contains(StringResources.GetString(1601128542)))
			{
				this.WriteTiffTag(memoryStream, TiffTag.COMPRESSION, TiffType.SHORT, 1u, 5u);
			}
			else
			{
				this.WriteTiffTag(memoryStream, TiffTag.COMPRESSION, TiffType.SHORT, 1u, 1u);
			}
			this.WriteTiffTag(memoryStream, TiffTag.PHOTOMETRIC, TiffType.SHORT, 1u, 5u);
			this.WriteTiffTag(memoryStream, TiffTag.STRIPOFFSETS, TiffType.LONG, 1u, 134u);
			this.WriteTiffTag(memoryStream, TiffTag.SAMPLESPERPIXEL, TiffType.SHORT, 1u, 4u);
			this.WriteTiffTag(memoryStream, TiffTag.ROWSPERSTRIP, TiffType.LONG, 1u, (uint)info.GetHeight());
			this.WriteTiffTag(memoryStream, TiffTag.STRIPBYTECOUNTS, TiffType.LONG, 1u, (uint)data.Length);
			memoryStream.Write(BitConverter.GetBytes(0u), 0, 4);
			memoryStream.Write(data, 0, data.Length);
			// GetBuffer returns the whole internal array. The capacity was set to exactly 134 plus
			// the data length and every byte is written, so no trailing slack is returned.
			return memoryStream.GetBuffer();
		}
	}

	/// <summary>
	/// Uses the same 134-byte layout as BuildCmykTiff. The compression is 3 (T.4) unless K is
	/// negative, which gives 4 (T.6), and IsInverted picks photometric 1 instead of 0.
	/// </summary>
	private byte[] BuildCcittTiff(ImageInfo info, byte[] data, int k)
	{
		int value = 3;
		if (k < 0)
		{
			value = 4;
		}
		using (MemoryStream memoryStream = new MemoryStream(134 + data.Length))
		{
			memoryStream.Write(BitConverter.GetBytes(BitConverter.IsLittleEndian ? (short)18761 : (short)19789), 0, 2);
			memoryStream.Write(BitConverter.GetBytes(42u), 0, 2);
			memoryStream.Write(BitConverter.GetBytes(8u), 0, 4);
			memoryStream.Write(BitConverter.GetBytes(10u), 0, 2);
			this.WriteTiffTag(memoryStream, TiffTag.SUBFILETYPE, TiffType.LONG, 1u, 0u);
			this.WriteTiffTag(memoryStream, TiffTag.IMAGEWIDTH, TiffType.LONG, 1u, (uint)info.GetWidth());
			this.WriteTiffTag(memoryStream, TiffTag.IMAGELENGTH, TiffType.LONG, 1u, (uint)info.GetHeight());
			this.WriteTiffTag(memoryStream, TiffTag.BITSPERSAMPLE, TiffType.SHORT, 1u, (uint)info.GetBitsPerComponent());
			this.WriteTiffTag(memoryStream, TiffTag.COMPRESSION, TiffType.SHORT, 1u, (uint)value);
			if (info.IsInverted)
			{
				this.WriteTiffTag(memoryStream, TiffTag.PHOTOMETRIC, TiffType.SHORT, 1u, 1u);
			}
			else
			{
				this.WriteTiffTag(memoryStream, TiffTag.PHOTOMETRIC, TiffType.SHORT, 1u, 0u);
			}
			this.WriteTiffTag(memoryStream, TiffTag.STRIPOFFSETS, TiffType.LONG, 1u, 134u);
			this.WriteTiffTag(memoryStream, TiffTag.SAMPLESPERPIXEL, TiffType.SHORT, 1u, 1u);
			this.WriteTiffTag(memoryStream, TiffTag.ROWSPERSTRIP, TiffType.LONG, 1u, (uint)info.GetHeight());
			this.WriteTiffTag(memoryStream, TiffTag.STRIPBYTECOUNTS, TiffType.LONG, 1u, (uint)data.Length);
			memoryStream.Write(BitConverter.GetBytes(0u), 0, 4);
			memoryStream.Write(data, 0, data.Length);
			return memoryStream.GetBuffer();
		}
	}

	/// <summary>
	/// Writes one 12-byte directory entry: 2-byte tag, 2-byte type, 4-byte count and 4-byte value,
	/// each taking the low-order bytes of a BitConverter array in machine order. A null stream
	/// writes nothing.
	/// </summary>
	private void WriteTiffTag(Stream stream, TiffTag tag, TiffType type, uint count, uint value)
	{
		if (stream == null)
		{
			return;
		}
		stream.Write(BitConverter.GetBytes((uint)tag), 0, 2);
		stream.Write(BitConverter.GetBytes((uint)(short)type), 0, 2);
		stream.Write(BitConverter.GetBytes(count), 0, 4);
		stream.Write(BitConverter.GetBytes(value), 0, 4);
	}

	/// <summary>
	/// Writes a text header from resource formats followed by the pixel bytes, and returns the full
	/// file name. Exceptions are swallowed. A failure before the name is built, such as zero width
	/// dividing by zero, returns an empty string, while a failure while writing returns the name.
	/// </summary>
	private string SaveRawImage(int imageWidth, int imageHeight, int bits, byte[] data, string path)
	{
		string header = null;
		string extension = null;
		string result = string.Empty;
		try
		{
			// Both ratios use the byte length. For 100x10 at 1 bit with 13-byte rows (130 bytes),
			// bytesPerPixel is 0 and pixelsPerByte is ceil(1000/130) = 8. For 100x10 at 8 bits
			// (1000 bytes), they are 1 and 1.
			int bytesPerPixel = data.Length / imageWidth / imageHeight;
			int pixelsPerByte = (int)Math.Ceiling((double)((float)(imageWidth * imageHeight) / (float)data.Length));
			header = string.Format(StringResources.GetString(1601128612), imageWidth, imageHeight);
			extension = StringResources.GetString(1601128638);
			if (bits == 8 && bytesPerPixel == 1)
			{
				header = string.Format(StringResources.GetString(1601128587), imageWidth, imageHeight);
				extension = StringResources.GetString(1601128605);
			}
			if (pixelsPerByte > 1)
			{
				if (bits == 1)
				{
					header = string.Format(StringResources.GetString(1601128682), imageWidth, imageHeight);
					extension = StringResources.GetString(1601128696);
				}
				else
				{
					if (pixelsPerByte == 2)
					{
						header = string.Format(StringResources.GetString(1601128645), imageWidth, imageHeight);
					}
					if (pixelsPerByte == 4)
					{
						header = string.Format(StringResources.GetString(1601128664), imageWidth, imageHeight);
					}
					// Packed samples of more than one bit are spread to one byte each, so the
					// header chosen for 2 or 4 pixels per byte sits over unpacked data.
					data = UnpackSamples(data, imageWidth, imageHeight, bits);
					extension = StringResources.GetString(1601128605);
				}
			}
			byte[] array = new byte[data.Length + header.Length];
			int num = 0;
			// Each header character is written as one byte, so the header length in characters
			// equals its length in bytes.
			foreach (char c in header)
			{
				array[num] = (byte)c;
				num++;
			}
			Buffer.BlockCopy(data, 0, array, num, data.Length);
			result = path + extension;
			using (FileStream fileStream = new FileStream(result, FileMode.Create))
			{
				fileStream.Write(array, 0, array.Length);
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	// Characters a file name cannot hold become underscores, so a resource name stays one file in
	// the export folder.
	internal static string ToFileName(string name)
	{
		foreach (char invalidChar in Path.GetInvalidFileNameChars())
		{
			name = name.Replace(invalidChar, '_');
		}
		return name;
	}

	// One byte a sample: the packed samples of each byte-aligned row are spread out.
	internal static byte[] UnpackSamples(byte[] data, int width, int height, int bits)
	{
		// Worked case: width 3 at 4 bits gives rowBytes (12+7)/8 = 2. Sample i=4 (row 1, column 1)
		// has bit offset 4 and reads data[2], shifted by 8-4-4 = 0 and masked with 15, giving its
		// low nibble. A sample must not span two bytes, which holds for 1, 2, 4 and 8 bits.
		int rowBytes = (width * bits + 7) / 8;
		byte[] samples = new byte[width * height];
		for (int i = 0; i < samples.Length; i++)
		{
			int bit = i % width * bits;
			samples[i] = (byte)((data[i / width * rowBytes + bit / 8] >> (8 - bits - bit % 8)) & ((1 << bits) - 1));
		}
		return samples;
	}

	/// <summary>
	/// Flips every bit in place, including row padding bits.
	/// </summary>
	private void InvertBytes(byte[] data)
	{
		for (int i = 0; i < data.Length; i++)
		{
			data[i] ^= 255;
		}
	}

	/// <summary>
	/// Only a two-entry Decode array with a numeric first entry counts; otherwise the incoming flag
	/// is returned. For a first entry of 0 or 1, the result is the incoming flag XOR (entry == 1).
	/// For example, BlackIs1 true with Decode [1 0] gives false. Other first entries give false
	/// whenever the incoming flag is false.
	/// </summary>
	private bool IsDecodeInverted(PdfDictionary dictionary, bool inverted)
	{
		PdfArray decode = dictionary.GetAsArray(PdfName.Decode);
		if (decode != null)
		{
			if (decode.Size == 2 && decode[0].Type == PdfObject.NUMBER)
			{
				inverted = ((PdfNumber)decode[0]).IntValue == (inverted ? 0 : 1);
			}
		}
		return inverted;
	}

	private byte[] DecodeFilters(RawStreamDictionary stream, IList<PdfObject> filters)
	{
		// The raw bytes are returned as they are when the filter list is empty.
		byte[] data = stream.GetRawBytes();
		if (filters.Count == 0)
		{
			return data;
		}
		List<PdfObject> decodeParms = new List<PdfObject>();
		// The abbreviated DP key is read only when DecodeParms is missing or is neither a
		// dictionary nor an array.
		PdfObject parms = PdfReader.GetPdfObjectRelease(stream.Get(PdfName.Decodeparms));
		if (parms == null || !parms.IsDictionary() && !parms.IsArray())
		{
			parms = PdfReader.GetPdfObjectRelease(stream.Get(PdfName.Dp));
		}
		if (parms != null)
		{
			if (parms.IsDictionary())
			{
				decodeParms.Add(parms);
			}
			else if (parms.IsArray())
			{
				// Parameters are matched to filters by position, so a single dictionary applies
				// only to the first filter.
				decodeParms = ((PdfArray)parms).ArrayList.ToList();
			}
		}
		for (int i = 0; i < filters.Count; i++)
		{
			string name = (filters[i] as PdfName).ToString();
			bool applyPredictor = false;
			if (name == StringResources.GetString(1601128928) || name == StringResources.GetString(1601128906))
			{
				data = PdfReader.FlateDecode(data);
				applyPredictor = true;
			}
			else if (name == StringResources.GetString(1601128780))
			{
				data = PdfReader.LzwDecode(data);
				applyPredictor = true;
			}
			else if (name == StringResources.GetString(1601130246))
			{
				// This name leaves the bytes as they are, but its parameters still run through
				// DecodePredictor.
				applyPredictor = true;
			}
			else if (name == StringResources.GetString(1601130284) || name == StringResources.GetString(1601130264))
			{
				data = PdfReader.AsciiHexDecode(data);
			}
			else if (name == StringResources.GetString(1601130354) || name == StringResources.GetString(1601130341))
			{
				data = PdfReader.Ascii85Decode(data);
			}
			else if (name == StringResources.GetString(1601128949) || name == StringResources.GetString(1601128912) || name == StringResources.GetString(1601128867) || name == StringResources.GetString(1601128882))
			{
				// Image codecs are left encoded for DecodeImage, which needs them to be the final
				// filter. Anywhere else they throw.
				if (i != filters.Count - 1)
				{
					throw new Exception(StringResources.GetString(1601130320) + name + StringResources.GetString(1601130411));
				}
			}
			else if (name != StringResources.GetString(1601130309))
			{
				throw new Exception(StringResources.GetString(1601130376) + name);
			}
			// The predictor is applied only after decompression and only when a parameter entry
			// exists at the same index.
			if (applyPredictor && i < decodeParms.Count)
			{
				data = PdfReader.DecodePredictor(data, decodeParms[i]);
			}
		}
		return data;
	}

	private PixelFormat GuessPixelFormat(int length, ImageInfo info)
	{
		PixelFormat format = PixelFormat.Undefined;
		// Zero width or height throws DivideByZeroException here, because the bytes are divided by
		// both.
		int bytesPerPixel = length / info.GetWidth() / info.GetHeight();
		int bits = info.GetBitsPerComponent();
		if (bits == 1)
		{
			format = PixelFormat.Format1bppIndexed;
		}
		else if (bits == 2)
		{
			// Two-bit data is labelled 1bpp and only traced.
			format = PixelFormat.Format1bppIndexed;
			Trace.WriteLine(StringResources.GetString(1601130469));
		}
		else if (bits == 4)
		{
			format = PixelFormat.Format4bppIndexed;
		}
		else if (bits == 16)
		{
			format = PixelFormat.Format48bppRgb;
		}
		else if (bits == 8 || bytesPerPixel > 0)
		{
			switch (bytesPerPixel)
			{
				case 0:
					Trace.WriteLine(StringResources.GetString(1601130442));
					format = PixelFormat.Format8bppIndexed;
					break;
				case 1:
					format = PixelFormat.Format8bppIndexed;
					break;
				case 2:
					format = PixelFormat.Format16bppRgb555;
					break;
				case 3:
					format = PixelFormat.Format24bppRgb;
					break;
				case 4:
					format = PixelFormat.Format32bppRgb;
					break;
				default:
					Trace.WriteLine(StringResources.GetString(1601130025));
					break;
			}
		}
		else
		{
			// Compares a 1-bit packed size with the actual length. For 100x10 with 65 bytes,
			// 13*10/65 = 2, so bits become 2. A zero length throws DivideByZeroException.
			switch ((info.GetWidth() + 7) / 8 * info.GetHeight() / length)
			{
				case 1:
					format = PixelFormat.Format1bppIndexed;
					info.SetBitsPerComponent(1);
					break;
				case 2:
					format = PixelFormat.Format1bppIndexed;
					info.SetBitsPerComponent(2);
					break;
				case 4:
					format = PixelFormat.Format4bppIndexed;
					info.SetBitsPerComponent(4);
					break;
				default:
					format = PixelFormat.Format8bppIndexed;
					info.SetBitsPerComponent(8);
					break;
			}
		}
		return format;
	}

	private void ReadColorSpace(PdfObject colorSpaceObject, ImageInfo info)
	{
		if (colorSpaceObject == null)
		{
			return;
		}
		// Assigning the name cast clears any earlier colour space when the object is an array, so
		// only the branches below decide it.
		info.SetColorSpace(colorSpaceObject as PdfName);
		if (info.GetColorSpace() != null)
		{
			return;
		}
		if (colorSpaceObject.Type != PdfObject.ARRAY)
		{
			return;
		}
		PdfArray array = colorSpaceObject as PdfArray;
		// An ICC-based space uses its Alternate name when that is Gray, RGB or CMYK. Otherwise the
		// component count N decides: 1 gives Gray, 4 gives CMYK, and anything else, such as 3,
		// gives RGB.
		if (PdfName.Iccbased.Equals(array.GetAsName(0)))
		{
			PrStream iccStream = array.GetDirectObject(1) as PrStream;
			PdfName alternate = iccStream.GetAsName(PdfName.Alternate);
			if (alternate != null)
			{
				info.SetColorSpace(alternate);
			}
			if (info.GetColorSpace() == null || !info.GetColorSpace().Equals(PdfName.Devicegray) && !info.GetColorSpace().Equals(PdfName.Devicergb) && !info.GetColorSpace().Equals(PdfName.Devicecmyk))
			{
				PdfNumber components = iccStream.GetAsNumber(PdfName.N);
				info.SetColorSpace(PdfName.Devicergb);
				if (components.IntValue == 1)
				{
					info.SetColorSpace(PdfName.Devicegray);
				}
				if (components.IntValue == 4)
				{
					info.SetColorSpace(PdfName.Devicecmyk);
				}
			}
			return;
		}
		// Indexed samples are palette indexes, so the colour space becomes Gray while the base
		// space is kept separately. A two-element ICC base also stores its profile bytes, and
		// another two-element base array uses its first name.
		if (PdfName.Indexed.Equals(array.GetAsName(0)))
		{
			PdfObject baseObject = array.GetDirectObject(1);
			info.SetBaseColorSpace(baseObject as PdfName);
			PdfArray baseArray;
			if (info.GetBaseColorSpace() == null && (baseArray = baseObject as PdfArray) != null && baseArray.Size == 2)
			{
				if (PdfName.Iccbased.Equals(baseArray.GetAsName(0)) && baseArray.Size == 2)
				{
					PrStream iccStream = baseArray.GetDirectObject(1) as PrStream;
					info.SetBaseColorSpace(iccStream.GetAsName(PdfName.Alternate) ?? PdfName.Devicergb);
					info.SetColorSpace(PdfName.Devicegray);
					info.SetIccProfile(PdfReader.GetStreamBytes(iccStream));
				}
				else
				{
					info.SetColorSpace(baseArray.GetAsName(0));
				}
			}
			else
			{
				info.SetColorSpace(PdfName.Devicegray);
			}
			// The lookup table may be a string or a stream. Any other kind leaves the palette
			// unchanged.
			PdfObject lookup = array.GetDirectObject(3);
			if (lookup.IsString())
			{
				info.SetPalette(((PdfString)lookup).GetOriginalBytes());
				return;
			}
			PrStream lookupStream = lookup as PrStream;
			if (lookupStream != null)
			{
				info.SetPalette(PdfReader.GetStreamBytes(lookupStream));
				return;
			}
		}
		else
		{
			// Any other array family, such as CalRGB or Separation, is treated as RGB.
			info.SetColorSpace(PdfName.Devicergb);
		}
	}
}
