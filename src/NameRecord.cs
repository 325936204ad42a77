/*
 * Decodes one segment's table of bitmap entries. It gathers the entries exported by referred
 * segments of type 0, decodes blockCount new entries grouped into classes of equal height, and
 * then picks which of the combined entries this segment exports in turn. Execute calls ReadHeader
 * first, because the header fills the flag holder, the pixel offset arrays and both counts that
 * the rest of Execute depends on. A header flag chooses between table-driven decoding through
 * reader and context-based decoding through writer. The filters and the exported entries of this
 * segment are read by later segments of the same type that refer to it.
 */
using System;
using System.IO;

public sealed class NameRecord : BaseProcessor
{
	/// <summary>
	/// Number of entries this segment exports, as read by ReadHeader; it is also the length of
	/// segments once Execute finishes. Importing segments add this to their own imported total.
	/// </summary>
	private int segmentCount;

	/// <summary>
	/// Number of new entries this segment decodes itself, as read by ReadHeader.
	/// </summary>
	private int blockCount;

	/// <summary>
	/// Exported entries, filled by the final run-length pass of Execute and copied into the symbol
	/// table of any later segment that refers to this one.
	/// </summary>
	private Entry[] segments;

	/// <summary>
	/// A later segment passes this to ResetGenericContexts when its context-used flag is set and
	/// this segment is the last type 0 segment it refers to.
	/// </summary>
	private Filter filter;

	private Filter refinementFilter;

	/// <summary>
	/// Four offset pairs are read when the generic template flag is 0, and only the first pair
	/// otherwise. They are read only when the huffman flag is 0.
	/// </summary>
	private short[] pixelX = new short[4];

	private short[] pixelY = new short[4];

	/// <summary>
	/// Read only when the refinement/aggregate flag is set and the refinement template is 0.
	/// </summary>
	private short[] refinementPixelX = new short[2];

	private short[] refinementPixelY = new short[2];

	/// <summary>
	/// Holds the decoded header flag fields, which are looked up by name in both ReadHeader and
	/// Execute.
	/// </summary>
	private BitReader2 headerFlags = new BitReader2();

	public NameRecord(StreamParser parser)
		: base(parser)
	{
	}

	public override void Execute()
	{
		if (StreamParser.Verbose)
		{
			Console.WriteLine(StringResources.GetString(1601140249));
		}
		ReadHeader();
		long index;
		long classStart;
		long delta;
		int importedCount = 0;
		// First pass only counts the imported entries, so that the combined table can be sized and
		// checked before anything is copied.
		int recordCount = handler.GetReferredSegmentCount();
		int[] recordIds = handler.GetReferredSegments();
		for (index = 0L; index < recordCount; index++)
		{
			BaseProcessor record = provider.FindSegment(recordIds[index]);
			if (record.GetHandler().GetSegmentType() == 0)
			{
				importedCount += ((NameRecord)record).segmentCount;
			}
		}
		// The combined count must fit in an int, and the export count cannot exceed the entries
		// available to export.
		if ((long)importedCount + blockCount > int.MaxValue || segmentCount > importedCount + blockCount)
		{
			throw new InvalidDataException("Symbol count out of range");
		}
		// codeLength is the bit width needed to index the combined table. For 5 entries, index
		// goes 1, 2, 4, 8, so codeLength is 3. For a single entry it stays 0.
		int codeLength = 0;
		index = 1L;
		while (index < importedCount + blockCount)
		{
			codeLength++;
			index <<= 1;
		}
		// Layout: imported entries come first in reference order, and new entry i is stored at
		// importedCount + i.
		Entry[] symbols = new Entry[importedCount + blockCount];
		long symbolIndex = 0L;
		// Ends as the last referred type 0 segment. Only its filters can seed the contexts.
		NameRecord lastImported = null;
		for (index = 0L; index < recordCount; index++)
		{
			BaseProcessor record = provider.FindSegment(recordIds[index]);
			if (record.GetHandler().GetSegmentType() == 0)
			{
				lastImported = (NameRecord)record;
				for (long importIndex = 0L; importIndex < lastImported.segmentCount; importIndex++)
				{
					symbols[symbolIndex++] = lastImported.segments[importIndex];
				}
			}
		}
		long[,] heightTable = null;
		long[,] widthTable = null;
		long[,] sizeTable = null;
		long[,] aggregateTable = null;
		bool huffman = headerFlags.GetFlag(StringResources.GetString(1601140571)) != 0;
		int heightSelection = headerFlags.GetFlag(StringResources.GetString(1601140660));
		int widthSelection = headerFlags.GetFlag(StringResources.GetString(1601140619));
		int sizeSelection = headerFlags.GetFlag(StringResources.GetString(1601140634));
		int aggregateSelection = headerFlags.GetFlag(StringResources.GetString(1601140716));
		// Selection values other than those tested leave a table null.
		if (huffman)
		{
			if (heightSelection == 0)
			{
				heightTable = CodeTableDecoder.CodeTableFour;
			}
			else if (heightSelection == 1)
			{
				heightTable = CodeTableDecoder.CodeTableFive;
			}
			if (widthSelection == 0)
			{
				widthTable = CodeTableDecoder.CodeTableTwo;
			}
			else if (widthSelection == 1)
			{
				widthTable = CodeTableDecoder.CodeTableThree;
			}
			if (sizeSelection == 0)
			{
				sizeTable = CodeTableDecoder.CodeTableOne;
			}
			if (aggregateSelection == 0)
			{
				aggregateTable = CodeTableDecoder.CodeTableOne;
			}
		}
		int contextUsed = headerFlags.GetFlag(StringResources.GetString(1601140677));
		int template = headerFlags.GetFlag(StringResources.GetString(1601140279));
		// Integer contexts are sized by codeLength so that symbol ids decode with the right bit
		// width. Start must follow the resets.
		if (!huffman)
		{
			if (contextUsed != 0 && lastImported != null)
			{
				writer.ResetGenericContexts(template, lastImported.filter);
			}
			else
			{
				writer.ResetGenericContexts(template, null);
			}
			writer.ResetIntegerContexts(codeLength);
			writer.Start();
		}
		int refinementAggregate = headerFlags.GetFlag(StringResources.GetString(1601140645));
		int refinementTemplate = headerFlags.GetFlag(StringResources.GetString(1601140229));
		if (refinementAggregate != 0)
		{
			if (contextUsed != 0 && lastImported != null)
			{
				writer.ResetRefinementContexts(refinementTemplate, lastImported.refinementFilter);
			}
			else
			{
				writer.ResetRefinementContexts(refinementTemplate, null);
			}
		}
		long[] newWidths = new long[blockCount];
		long height = 0L;
		index = 0L;
		// Each pass of this outer loop decodes one height class. Its height is a delta added to
		// the previous class height.
		while (index < blockCount)
		{
			if (huffman)
			{
				delta = reader.DecodeSymbol(heightTable).GetValue();
			}
			else
			{
				delta = writer.DecodeInteger(writer.IadhContexts).GetValue();
			}
			if (delta < 0 && -delta >= height && StreamParser.Verbose)
			{
				Console.WriteLine(StringResources.GetString(1601140298));
			}
			height += delta;
			if (height < 0)
			{
				// A height of exactly zero is accepted. Only a negative running height throws.
				throw new InvalidDataException("Symbol height out of range");
			}
			long width = 0L;
			long totalWidth = 0L;
			// classStart marks the first entry of the class, so the shared bitmap can be split
			// after the inner loop.
			classStart = index;
			// Widths within a class are deltas too. An unflagged value ends the class.
			while (true)
			{
				FlaggedValue value;
				if (huffman)
				{
					value = reader.DecodeSymbol(widthTable);
				}
				else
				{
					value = writer.DecodeInteger(writer.IadwContexts);
				}
				if (!value.IsFlagged())
				{
					break;
				}
				delta = value.GetValue();
				if (delta < 0 && -delta >= width && StreamParser.Verbose)
				{
					Console.WriteLine(StringResources.GetString(1601140354));
				}
				width += delta;
				if (width < 0)
				{
					throw new InvalidDataException("Symbol width out of range");
				}
				// This check comes after the width is decoded, so a flagged value beyond
				// blockCount throws instead of writing past the table.
				if (index >= blockCount)
				{
					throw new InvalidDataException("Too many symbols in dictionary");
				}
				if (huffman && refinementAggregate == 0)
				{
					newWidths[index] = width;
					totalWidth += width;
				}
				else if (refinementAggregate == 1)
				{
					long instanceCount;
					if (huffman)
					{
						instanceCount = reader.DecodeSymbol(aggregateTable).GetValue();
					}
					else
					{
						instanceCount = writer.DecodeInteger(writer.IaaiContexts).GetValue();
					}
					// A count of 1 refines one earlier entry. Any other count builds the entry
					// from that many earlier entries through the text-region decoder.
					if (instanceCount == 1L)
					{
						long symbolId;
						long offsetX;
						long offsetY;
						if (huffman)
						{
							symbolId = provider.ReadBits(codeLength);
							offsetX = reader.DecodeSymbol(CodeTableDecoder.CodeTableFifteen).GetValue();
							offsetY = reader.DecodeSymbol(CodeTableDecoder.CodeTableFifteen).GetValue();
							// In table mode the refinement data starts on a byte boundary, so
							// leftover bits are dropped and the arithmetic decoder is restarted
							// before refining.
							provider.ConsumeRemainingBits();
							writer.Start();
						}
						else
						{
							symbolId = (int)writer.DecodeSymbolId(codeLength, writer.IaidContexts);
							offsetX = writer.DecodeInteger(writer.IardxContexts).GetValue();
							offsetY = writer.DecodeInteger(writer.IardyContexts).GetValue();
						}
						// The bound importedCount + index allows only imported entries or entries
						// already decoded in this segment.
						if (symbolId < 0 || symbolId >= importedCount + index)
						{
							throw new InvalidDataException("Symbol id out of range");
						}
						Entry referred = symbols[symbolId];
						Entry refined = new Entry(width, height, writer, reader, options);
						refined.DecodeRefinementRegion(refinementTemplate, false, referred, offsetX, offsetY, refinementPixelX, refinementPixelY);
						symbols[importedCount + index] = refined;
					}
					else
					{
						Entry aggregate = new Entry(width, height, writer, reader, options);
						aggregate.DecodeTextRegion(huffman, true, instanceCount, 0L, importedCount + index, null, codeLength, symbols, 0, 0, false, 1, 0, CodeTableDecoder.CodeTableSix, CodeTableDecoder.CodeTableEight, CodeTableDecoder.CodeTableEleven, CodeTableDecoder.CodeTableFifteen, CodeTableDecoder.CodeTableFifteen, CodeTableDecoder.CodeTableFifteen, CodeTableDecoder.CodeTableFifteen, CodeTableDecoder.CodeTableOne, refinementTemplate, refinementPixelX, refinementPixelY, provider);
						symbols[importedCount + index] = aggregate;
					}
				}
				else
				{
					Entry symbol = new Entry(width, height, writer, reader, options);
					symbol.DecodeGenericRegion(false, template, false, false, null, pixelX, pixelY, 0L);
					symbols[importedCount + index] = symbol;
				}
				index++;
			}
			// Only table mode without refinement defers the bitmaps. Such a class gets one shared
			// bitmap, whose width is the sum of its entries' widths.
			if (!huffman || refinementAggregate != 0)
			{
				continue;
			}
			long bitmapSize = reader.DecodeSymbol(sizeTable).GetValue();
			provider.ConsumeRemainingBits();
			Entry collective = new Entry(totalWidth, height, writer, reader, options);
			// A size of 0 means the bitmap is stored uncompressed, with each row padded to a whole
			// byte.
			if (bitmapSize == 0)
			{
				// lowestBit is the lowest bit position used in a row's last byte. For a totalWidth
				// of 13, remainder is 5 and lowestBit is 3, so bits 7 to 3 give 5 pixels. Together
				// with the first full byte, that makes 13.
				long remainder = totalWidth % 8;
				long lowestBit = (8 - remainder) % 8;
				long columns = (int)Math.Ceiling((double)totalWidth / 8.0);
				// Each row takes ceil(totalWidth / 8) bytes, so this length matches height *
				// columns.
				short[] data = new short[height * (totalWidth + 7 >> 3)];
				provider.ReadBytes(data);
				short[,] bytes = new short[height, columns];
				int position = 0;
				for (int row = 0; row < height; row++)
				{
					for (int column = 0; column < columns; column++)
					{
						bytes[row, column] = data[position];
						position++;
					}
				}
				int y = 0;
				int x = 0;
				for (int row = 0; row < height; row++)
				{
					for (int column = 0; column < columns; column++)
					{
						if (column == columns - 1)
						{
							short current = bytes[row, column];
							for (int bit = 7; bit >= lowestBit; bit--)
							{
								short mask = (short)(1 << bit);
								int pixel = (current & mask) >> bit;
								collective.SetPixel(x, y, pixel);
								x++;
							}
							y++;
							x = 0;
						}
						else
						{
							short current = bytes[row, column];
							for (int bit = 7; bit >= 0; bit--)
							{
								short mask = (short)(1 << bit);
								int pixel = (current & mask) >> bit;
								collective.SetPixel(x, y, pixel);
								x++;
							}
						}
					}
				}
			}
			else
			{
				collective.DecodeGenericRegion(true, 0, false, false, null, null, null, bitmapSize);
			}
			long offset = 0L;
			// This splits the shared bitmap left to right. For widths 4 and 6, the parts start at
			// offsets 0 and 4.
			for (; classStart < index; classStart++)
			{
				symbols[importedCount + classStart] = collective.CopyPart(offset, 0L, newWidths[classStart], height);
				offset += newWidths[classStart];
			}
		}
		// Runs alternate between skip and export, starting with skip. For runs 2 and 3 over 5
		// entries, entries 0–1 are skipped and entries 2–4 are exported.
		segments = new Entry[segmentCount];
		long exportIndex = (index = 0L);
		bool exported = false;
		while (index < importedCount + blockCount)
		{
			long runLength;
			if (huffman)
			{
				runLength = reader.DecodeSymbol(CodeTableDecoder.CodeTableOne).GetValue();
			}
			else
			{
				runLength = writer.DecodeInteger(writer.IaexContexts).GetValue();
			}
			// A run may not pass the end of the combined table. A run of 0 just flips the mode.
			if (runLength < 0 || runLength > importedCount + blockCount - index)
			{
				throw new InvalidDataException("Export run length out of range");
			}
			if (exported && runLength > segmentCount - exportIndex)
			{
				throw new InvalidDataException("Too many exported symbols");
			}
			if (exported)
			{
				for (int k = 0; k < runLength; k++)
				{
					segments[exportIndex++] = symbols[index++];
				}
			}
			else
			{
				index += runLength;
			}
			exported = !exported;
		}
		int contextRetained = headerFlags.GetFlag(StringResources.GetString(1601140696));
		// When contexts are retained, copies of the filters are kept, so a later segment that
		// refers to this one can reuse them.
		if (!huffman && contextRetained == 1)
		{
			filter = filter.Copy();
			if (refinementAggregate == 1)
			{
				refinementFilter = refinementFilter.Copy();
			}
		}
		// Drops any partial byte, so the next read starts byte-aligned.
		provider.ConsumeRemainingBits();
	}

	private void ReadHeader()
	{
		// The flags are two bytes and are combined into one 16-bit value before the flag holder
		// splits them into fields.
		short[] flagBytes = new short[2];
		provider.ReadBytes(flagBytes);
		int flags = ByteConverter.ToInt16(flagBytes);
		headerFlags.ApplyFlags(flags);
		if (StreamParser.Verbose)
		{
			Console.WriteLine(StringResources.GetString(1601139150) + flags);
		}
		int huffman = headerFlags.GetFlag(StringResources.GetString(1601140571));
		int template = headerFlags.GetFlag(StringResources.GetString(1601140279));
		// Pixel offsets are present only in context-based mode. Their count depends on the
		// template.
		if (huffman == 0)
		{
			if (template == 0)
			{
				pixelX[0] = ReadFlags();
				pixelY[0] = ReadFlags();
				pixelX[1] = ReadFlags();
				pixelY[1] = ReadFlags();
				pixelX[2] = ReadFlags();
				pixelY[2] = ReadFlags();
				pixelX[3] = ReadFlags();
				pixelY[3] = ReadFlags();
			}
			else
			{
				pixelX[0] = ReadFlags();
				pixelY[0] = ReadFlags();
			}
		}
		int refinementAggregate = headerFlags.GetFlag(StringResources.GetString(1601140645));
		int refinementTemplate = headerFlags.GetFlag(StringResources.GetString(1601140229));
		if (refinementAggregate != 0 && refinementTemplate == 0)
		{
			refinementPixelX[0] = ReadFlags();
			refinementPixelY[0] = ReadFlags();
			refinementPixelX[1] = ReadFlags();
			refinementPixelY[1] = ReadFlags();
		}
		// Two 4-byte counts follow: the exported count, then the new count. Each is stored
		// directly into its field.
		short[] exportedBytes = new short[4];
		provider.ReadBytes(exportedBytes);
		int exportedCount = (segmentCount = ByteConverter.ToInt32(exportedBytes));
		if (StreamParser.Verbose)
		{
			Console.WriteLine(StringResources.GetString(1601140475) + exportedCount);
		}
		short[] newBytes = new short[4];
		provider.ReadBytes(newBytes);
		int newCount = (blockCount = ByteConverter.ToInt32(newBytes));
		// This check runs after both fields are assigned, so a throw leaves the negative values in
		// the fields.
		if (exportedCount < 0 || newCount < 0)
		{
			throw new InvalidDataException("Symbol count out of range");
		}
		if (StreamParser.Verbose)
		{
			Console.WriteLine(StringResources.GetString(1601140438) + newCount);
		}
	}

	public int GetSegmentCount()
	{
		return segmentCount;
	}

	/// <summary>
	/// ReadHeader overwrites this value when Execute runs.
	/// </summary>
	public void SetSegmentCount(int value)
	{
		segmentCount = value;
	}

	public int GetBlockCount()
	{
		return blockCount;
	}

	public void SetBlockCount(int value)
	{
		blockCount = value;
	}

	public Entry[] GetSegments()
	{
		return segments;
	}

	/// <summary>
	/// Returns the header flag holder, not a bitstream reader.
	/// </summary>
	public BitReader2 GetReader()
	{
		return headerFlags;
	}

	public void SetReader(BitReader2 value)
	{
		headerFlags = value;
	}

	private Filter GetFilter()
	{
		return filter;
	}

	private void SetFilter(Filter value)
	{
		filter = value;
	}

	private void SetRefinementFilter(Filter value)
	{
		refinementFilter = value;
	}

	private Filter GetRefinementFilter()
	{
		return refinementFilter;
	}
}
