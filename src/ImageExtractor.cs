internal sealed partial class ImageExtractor {
	private readonly ImageExportOptions options;
	private readonly System.Collections.Generic.List<ImageInfo> images = new System.Collections.Generic.List<ImageInfo>();
	private readonly System.Collections.Generic.HashSet<iTextSharp.text.pdf.PdfObject> visitedObjects = new System.Collections.Generic.HashSet<iTextSharp.text.pdf.PdfObject>();
	
	public ImageExtractor(ImageExportOptions exportOptions) {
		options = exportOptions;
	}
	
	/// <summary>
	/// Returns null when the page number is outside 1..NumberOfPages, when the page cannot be read,
	/// or when no image is found. Otherwise it returns all collected images, including any whose
	/// export failed without an error being raised.
	/// </summary>
	internal System.Collections.Generic.List<ImageInfo> ExtractPageImages(iTextSharp.text.pdf.PdfReader reader, int pageNumber) {
		if ((pageNumber < 1) || (pageNumber > reader.NumberOfPages)) {
			return null;
		}
		System.Collections.Generic.List<ImageInfo> found;
		iTextSharp.text.pdf.PdfDictionary page = reader.GetPageNRelease(pageNumber);
		if (page == null) {
			return null;
		}
		found = new System.Collections.Generic.List<ImageInfo>();
		iTextSharp.text.pdf.PdfDictionary xObjects = PdfExtensions.GetTyped<iTextSharp.text.pdf.PdfDictionary>(page, new iTextSharp.text.pdf.PdfName[] { iTextSharp.text.pdf.PdfName.Resources, iTextSharp.text.pdf.PdfName.Xobject });
		if (xObjects != null) {
			// For page resources only form XObjects are followed, not every nested dictionary.
			this.CollectImages(xObjects, found, false, string.Empty);
		}
		if (options.ExportAnnotations) {
			iTextSharp.text.pdf.PdfArray annotations = PdfExtensions.GetTyped<iTextSharp.text.pdf.PdfArray>(page, new iTextSharp.text.pdf.PdfName[] { iTextSharp.text.pdf.PdfName.Annots });
			if (annotations != null) {
				foreach (iTextSharp.text.pdf.PdfObject annotation in annotations.ArrayList) {
					// Annotations are searched with processFormXObject true, so every dictionary
					// nested in them is walked as well.
					this.CollectImages((iTextSharp.text.pdf.PdfReader.GetPdfObjectRelease(annotation) as iTextSharp.text.pdf.PdfDictionary), found, true, string.Empty);
				}
			}
		}
		if (found.Count == 0) {
			return null;
		}
		foreach (ImageInfo image in found) {
			if (image != null) {
				try {
					this.ExportImage(image, pageNumber);
				} catch (System.Exception ex) {
					// Export errors are dropped for images that report no components; for the
					// others the error is raised again with the page number and the original
					// message.
					if (image.GetComponentCount() > 0L) {
						throw new System.Exception((StringResources.GetString(1601129656) + pageNumber.ToString() + StringResources.GetString(1601129604) + ex.Message));
					}
				}
			}
		}
		return found;
	}
	
	/// <summary>
	/// A null decode result leaves the image unexported. A stored error message is thrown, and
	/// ExtractPageImages decides whether to raise it further.
	/// </summary>
	private void ExportImage(ImageInfo image, int pageNumber) {
		byte[] data = image.Decode(options, pageNumber);
		if (data == null) {
			return;
		}
		if (image.GetErrorMessage() != null) {
			throw new System.Exception(image.GetErrorMessage());
		}
		string resourceName = image.GetResourceName().ToString();
		resourceName = ImageInfo.ToFileName(resourceName.Replace('/', '_'));
		// The file name is built from the page number, the resource name with '/' turned into '_',
		// and the filter; the image kind string is appended afterwards as the suffix.
		string basePath = System.IO.Path.Combine(options.ExportPath, string.Format(StringResources.GetString(1601129631), pageNumber, resourceName, image.GetFilter()));
		// These two kinds go through SaveConvertedImage. Before that, Expand2BitSamples rewrites
		// 2-bit data through the ref parameter.
		if ((image.GetImageKind() == StringResources.GetString(1601133550)) || (image.GetImageKind() == StringResources.GetString(1601128508))) {
			if (image.GetBitsPerComponent() == 2) {
				image.Expand2BitSamples(ref data);
			}
			this.SaveConvertedImage(image, data, basePath);
			return;
		}
		string filePath = (basePath + image.GetImageKind());
		// For this kind PrependHeader puts a text header before the samples and chooses the
		// extension used in place of the kind.
		if (image.GetImageKind() == StringResources.GetString(1601128544)) {
			string extension;
			data = this.PrependHeader(image.GetWidth(), image.GetHeight(), image.GetBitsPerComponent(), data, out extension);
			filePath = (basePath + extension);
		}
		this.WriteImageFile(image, data, filePath);
	}
	
	private void WriteImageFile(ImageInfo image, byte[] data, string filePath) {
		// FileMode.Create replaces any existing file with the same name.
		using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create)) {
			stream.Write(data, 0, data.Length);
		}
		image.SetExportedPath(filePath);
		image.IsExported = true;
	}
	
	/// <summary>
	/// Walks one XObject dictionary recursively. path collects the Name of each enclosing form and
	/// prefixes the image key, so nested images get distinct names.
	/// </summary>
	private void CollectImages(iTextSharp.text.pdf.PdfDictionary resources, System.Collections.Generic.List<ImageInfo> found, bool processFormXObject, string path) {
		if (resources == null) {
			return;
		}
		foreach (System.Collections.Generic.KeyValuePair<iTextSharp.text.pdf.PdfName, iTextSharp.text.pdf.PdfObject> entry in resources) {
			// With AvoidDuplicateExport, a value already seen on this or an earlier page is skipped.
			if (options.AvoidDuplicateExport && !visitedObjects.Add(entry.Value)) {
				continue;
			}
			// Mask and soft-mask entries are not collected as images of their own.
			if (iTextSharp.text.pdf.PdfName.Smask.Equals(entry.Key) || iTextSharp.text.pdf.PdfName.Mask.Equals(entry.Key)) {
				continue;
			}
			// The resolved object is used to read the subtype, while entry.Value is kept as the
			// reference.
			iTextSharp.text.pdf.PdfObject value = iTextSharp.text.pdf.PdfReader.GetPdfObject(entry.Value);
			iTextSharp.text.pdf.PrStream stream = (value as iTextSharp.text.pdf.PrStream);
			if (stream != null) {
				iTextSharp.text.pdf.PdfName subtype = stream.GetAsName(iTextSharp.text.pdf.PdfName.Subtype);
				if (iTextSharp.text.pdf.PdfName.Image.Equals(subtype)) {
					// Only indirect images are kept; ImageInfo reads them through their reference.
					if (entry.Value is iTextSharp.text.pdf.PrIndirectReference) {
						found.Add(new ImageInfo((iTextSharp.text.pdf.PdfIndirectReference)(entry.Value), (path + entry.Key)));
					}
					continue;
				}
				if (iTextSharp.text.pdf.PdfName.Form.Equals(subtype)) {
					iTextSharp.text.pdf.PdfDictionary formXObjects = PdfExtensions.GetTyped<iTextSharp.text.pdf.PdfDictionary>(stream, new iTextSharp.text.pdf.PdfName[] { iTextSharp.text.pdf.PdfName.Resources, iTextSharp.text.pdf.PdfName.Xobject });
					// The recursion keeps the caller's processFormXObject mode.
					this.CollectImages(formXObjects, found, processFormXObject, (path + stream.GetAsName(iTextSharp.text.pdf.PdfName.Name)));
					continue;
				}
			}
			// In annotation mode any other dictionary is searched as if it were a resource
			// dictionary, with the path unchanged.
			if (processFormXObject && (value is iTextSharp.text.pdf.PdfDictionary)) {
				this.CollectImages((iTextSharp.text.pdf.PdfDictionary)(value), found, true, path);
			}
		}
	}
	
	private unsafe void SaveConvertedImage(ImageInfo image, byte[] data, string basePath) {
		string filePath = (basePath + image.GetImageKind());
		// This kind is written unchanged, with no bitmap conversion.
		if (image.GetImageKind() == StringResources.GetString(1601128508)) {
			this.WriteImageFile(image, data, filePath);
			return;
		}
		int width = image.GetWidth();
		int height = image.GetHeight();
		System.Drawing.Imaging.PixelFormat format = image.GetPixelFormat();
		// Bytes per packed source row, rounded up. A width of 10 gives 2 bytes at 1 bpp and 30
		// bytes at 24 bpp.
		int rowBytes = (((width * System.Drawing.Image.GetPixelFormatSize(format)) + 7) / 8);
		if (format == System.Drawing.Imaging.PixelFormat.Format24bppRgb) {
			// PDF samples are R, G, B; the bitmap wants B, G, R.
			for (int i = 0; (i + 2) < data.Length; i += 3) {
				byte red = data[i];
				data[i] = data[i + 2];
				data[i + 2] = red;
			}
		}
		using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, format)) {
			if ((format & System.Drawing.Imaging.PixelFormat.Indexed) != 0) {
				// Bitmap.Palette returns a copy, so the edited palette is assigned back below.
				System.Drawing.Imaging.ColorPalette colors = bitmap.Palette;
				byte[] palette = image.GetPalette();
				int entrySize = (iTextSharp.text.pdf.PdfName.Devicegray.Equals(image.GetBaseColorSpace()) ? 1 : 3);
				for (int i = 0; i < colors.Entries.Length; i++) {
					if (palette == null) {
						// With no palette the entries form an even gray ramp: 2 entries give 0 and
						// 255, and 16 entries give steps of 17.
						int level = ((i * 255) / (colors.Entries.Length - 1));
						colors.Entries[i] = System.Drawing.Color.FromArgb(level, level, level);
					} else if (((i + 1) * entrySize) <= palette.Length) {
						int at = (i * entrySize);
						colors.Entries[i] = System.Drawing.Color.FromArgb(palette[at], palette[at + (entrySize / 2)], palette[at + entrySize - 1]);
					}
				}
				bitmap.Palette = colors;
			}
			// Each of the height rows reads rowBytes bytes from data at row*rowBytes. The bitmap's
			// Stride is padded to a multiple of 4 bytes and may be larger, so the copy is done row
			// by row.
			System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, format);
			try {
				fixed (byte* source = data) {
					if (options.FlipVertical) {
						StridedRowCopierReversed copier = new StridedRowCopierReversed();
						copier.rowWidth = rowBytes;
						copier.destinationStride = -bitmapData.Stride;
						// Starting at the last bitmap row with a negative stride puts source row 0
						// at the bottom.
						copier.destinationBase = ((byte*)(bitmapData.Scan0) + ((height - 1) * bitmapData.Stride));
						copier.sourceBase = source;
						// Each call writes a different row, so the rows can be copied in parallel.
						System.Threading.Tasks.Parallel.For(0, height, copier.CopyRow);
					} else {
						StridedRowCopier copier = new StridedRowCopier();
						copier.sourceStride = rowBytes;
						copier.destinationStride = bitmapData.Stride;
						copier.destinationBase = (byte*)(bitmapData.Scan0);
						copier.sourceBase = source;
						System.Threading.Tasks.Parallel.For(0, height, copier.CopyRow);
					}
				}
			} finally {
				bitmap.UnlockBits(bitmapData);
			}
			// The file is written in PNG format, whatever kind suffix the path carries.
			bitmap.Save(filePath, System.Drawing.Imaging.ImageFormat.Png);
		}
		image.SetExportedPath(filePath);
		image.IsExported = true;
	}
	
	private byte[] PrependHeader(int width, int height, int bitsPerComponent, byte[] data, out string extension) {
		string header;
		int position;
		int i;
		byte[] result;
		int pixelsPerByte;
		// Both divisions truncate. For a 100x50 image, 15000 bytes give 3 bytes per pixel and 5000
		// bytes give 1. Packed 1-bit rows of 13 bytes (650 in all) give 0 bytes per pixel and 7
		// pixels per byte.
		int bytesPerPixel = ((data.Length / width) / height);
		pixelsPerByte = ((width * height) / data.Length);
		header = string.Format(StringResources.GetString(1601128612), width, height);
		extension = StringResources.GetString(1601128638);
		// Data with more than one byte per pixel keeps the default header; 8-bit data with one
		// byte per pixel gets a different header and extension.
		if (bitsPerComponent == 8) {
			if (bytesPerPixel == 1) {
				header = string.Format(StringResources.GetString(1601128587), width, height);
				extension = StringResources.GetString(1601128605);
			}
		}
		// Packed 1-bit data keeps its packing and gets its own header. Other packed depths are
		// unpacked first, and their header carries the largest sample value, for example 15 for 4
		// bits.
		if (pixelsPerByte > 1) {
			if (bitsPerComponent == 1) {
				header = string.Format(StringResources.GetString(1601128682), width, height);
				extension = StringResources.GetString(1601128696);
			} else {
				data = ImageInfo.UnpackSamples(data, width, height, bitsPerComponent);
				header = string.Format(StringResources.GetString(1601129726), width, height, ((1 << bitsPerComponent) - 1));
				extension = StringResources.GetString(1601128605);
			}
		}
		result = new byte[data.Length + header.Length];
		position = 0;
		// Each char is stored as one byte, so the header must be single-byte text.
		for (i = 0; i < header.Length; i++) {
			char character = header[i];
			result[position] = ((byte)(character));
			position++;
		}
		System.Buffer.BlockCopy(data, 0, result, position, data.Length);
		return result;
	}
	
	/// <summary>
	/// Copies packed source rows of sourceStride bytes into destination rows spaced
	/// destinationStride bytes apart.
	/// </summary>
	private sealed class StridedRowCopier {
		
		public unsafe byte* destinationBase;
		
		public unsafe byte* sourceBase;
		
		public int sourceStride;
		
		public int destinationStride;
		
		internal unsafe void CopyRow(int row) {
			byte* source = (this.sourceBase + (row * sourceStride));
			byte* destination = (destinationBase + (row * destinationStride));
			for (int i = 0; i < sourceStride; i++) {
				destination[i] = source[i];
			}
		}
	}
	
	/// <summary>
	/// Same row copy, but with the destination stride held apart from the row width so that it can
	/// be negative and write rows bottom-up.
	/// </summary>
	private sealed class StridedRowCopierReversed {
		
		public int rowWidth;
		
		public int destinationStride;
		
		public unsafe byte* destinationBase;
		
		public unsafe byte* sourceBase;
		
		internal unsafe void CopyRow(int row) {
			byte* source = (sourceBase + (row * rowWidth));
			byte* destination = (destinationBase + (row * destinationStride));
			for (int i = 0; i < rowWidth; i++) {
				destination[i] = source[i];
			}
		}
	}
}
