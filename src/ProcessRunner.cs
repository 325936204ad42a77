/*
 * Decodes one text region segment: it reads the region and table flags, collects symbols from
 * referred segments of type 0, and sets up either Huffman tables or arithmetic integer contexts
 * before handing everything to Entry.DecodeTextRegion. The resulting bitmap is combined into the
 * page bitmap at once or numbered and stored on the provider, depending on the immediate flag.
 * Reads happen in a fixed order: base.Execute, then region flags, optional table flags and
 * adaptive values, then the 4-byte instance count.
 */
using System;
using System.Collections.Generic;
using System.IO;

public sealed class ProcessRunner : ScanReaderBase
{
	/// <summary>
	/// When true, the decoded region is combined into its page; otherwise it is kept as a numbered
	/// entry.
	/// </summary>
	private bool immediate;

	private TextRegionFlags regionFlags = new TextRegionFlags();

	private TextRegionHuffmanFlags tableFlags = new TextRegionHuffmanFlags();

	/// <summary>
	/// Adaptive offsets read by ReadRegionHeader and passed to DecodeTextRegion; they are filled
	/// only for refinement with template 0 and stay zero otherwise.
	/// </summary>
	private short[] adaptiveX = new short[2];

	private short[] adaptiveY = new short[2];

	public ProcessRunner(StreamParser parser, bool immediate)
		: base(parser)
	{
		this.immediate = immediate;
	}

	public override void Execute()
	{
		if (StreamParser.Verbose)
		{
			Console.WriteLine(StringResources.GetString(1601139743));
		}
		base.Execute();
		ReadRegionHeader();

		short[] instanceBytes = new short[4];
		provider.ReadBytes(instanceBytes);
		long instanceCount = ByteConverter.ToInt32(instanceBytes);
		if (StreamParser.Verbose)
		{
			Console.WriteLine(StringResources.GetString(1601139779) + instanceCount.ToString());
		}

		// Only referred segments whose type is 0 are treated as symbol dictionaries; their counts
		// are summed into symbolCount.
		int referredCount = handler.GetReferredSegmentCount();
		int[] referredIds = handler.GetReferredSegments();
		List<BaseProcessor> dictionaries = new List<BaseProcessor>();
		long symbolCount = 0L;
		if (StreamParser.Verbose)
		{
			Console.WriteLine(StringResources.GetString(1601139806) + referredCount.ToString());
		}

		for (int i = 0; i < referredCount; i++)
		{
			BaseProcessor segment = provider.FindSegment(referredIds[i]);
			int kind = segment.GetHandler().GetSegmentType();
			if (kind == 0)
			{
				dictionaries.Add(segment);
				symbolCount += ((NameRecord)segment).GetSegmentCount();
			}
		}

		long codeLength = 0L;
		// codeLength is the bits needed to index symbolCount symbols, rounded up: 5 symbols step
		// power through 1, 2, 4 and give codeLength 3; 0 or 1 symbol gives 0.
		for (int power = 1; power < symbolCount; power <<= 1)
		{
			codeLength++;
		}

		int index = 0;
		Entry[] symbols = new Entry[symbolCount];
		foreach (BaseProcessor dictionary in dictionaries)
		{
			if (dictionary.GetHandler().GetSegmentType() == 0)
			{
				Entry[] dictionarySymbols = ((NameRecord)dictionary).GetSegments();
				for (int j = 0; j < dictionarySymbols.Length; j++)
				{
					// If the dictionaries return more symbols than their summed counts, the data
					// is rejected; fewer leave trailing null entries.
					if (index >= symbols.Length)
					{
						throw new InvalidDataException();
					}
					symbols[index] = dictionarySymbols[j];
					index++;
				}
			}
		}

		long[,] firstSTable = null;
		long[,] deltaSTable = null;
		long[,] deltaTTable = null;
		long[,] refDWTable = null;
		long[,] refDHTable = null;
		long[,] refDXTable = null;
		long[,] refDYTable = null;
		long[,] refSizeTable = null;

		// Each selector picks a fixed table from CodeTableDecoder; a value with no branch below
		// leaves that table null.
		bool useHuffman = regionFlags.GetFlag(StringResources.GetString(1601140014)) != 0;
		if (useHuffman)
		{
			int selection = tableFlags.GetFlag(StringResources.GetString(1601140110));
			if (selection == 0)
			{
				firstSTable = CodeTableDecoder.CodeTableSix;
			}
			else if (selection == 1)
			{
				firstSTable = CodeTableDecoder.CodeTableSeven;
			}

			selection = tableFlags.GetFlag(StringResources.GetString(1601140125));
			if (selection == 0)
			{
				deltaSTable = CodeTableDecoder.CodeTableEight;
			}
			else if (selection == 1)
			{
				deltaSTable = CodeTableDecoder.CodeTableNine;
			}
			else if (selection == 2)
			{
				deltaSTable = CodeTableDecoder.CodeTableTen;
			}

			selection = tableFlags.GetFlag(StringResources.GetString(1601140204));
			if (selection == 0)
			{
				deltaTTable = CodeTableDecoder.CodeTableEleven;
			}
			else if (selection == 1)
			{
				deltaTTable = CodeTableDecoder.CodeTableTwelve;
			}
			else if (selection == 2)
			{
				deltaTTable = CodeTableDecoder.CodeTableThirteen;
			}

			selection = tableFlags.GetFlag(StringResources.GetString(1601140163));
			if (selection == 0)
			{
				refDWTable = CodeTableDecoder.CodeTableFourteen;
			}
			else if (selection == 1)
			{
				refDWTable = CodeTableDecoder.CodeTableFifteen;
			}

			selection = tableFlags.GetFlag(StringResources.GetString(1601140177));
			if (selection == 0)
			{
				refDHTable = CodeTableDecoder.CodeTableFourteen;
			}
			else if (selection == 1)
			{
				refDHTable = CodeTableDecoder.CodeTableFifteen;
			}

			selection = tableFlags.GetFlag(StringResources.GetString(1601139751));
			if (selection == 0)
			{
				refDXTable = CodeTableDecoder.CodeTableFourteen;
			}
			else if (selection == 1)
			{
				refDXTable = CodeTableDecoder.CodeTableFifteen;
			}

			selection = tableFlags.GetFlag(StringResources.GetString(1601139765));
			if (selection == 0)
			{
				refDYTable = CodeTableDecoder.CodeTableFourteen;
			}
			else if (selection == 1)
			{
				refDYTable = CodeTableDecoder.CodeTableFifteen;
			}

			if (tableFlags.GetFlag(StringResources.GetString(1601139723)) == 0)
			{
				refSizeTable = CodeTableDecoder.CodeTableOne;
			}
		}

		long[][] runCodeTable = new long[36][];
		// Both tables have one row past their real entries for the terminator, and AssignCodes
		// receives the count of real rows (35 and symbolCount).
		long[][] symbolCodeTable = new long[symbolCount + 1L][];
		if (useHuffman)
		{
			// ConsumeRemainingBits brackets the bit-level reads of the run table and symbol
			// lengths, here and again after the loop.
			provider.ConsumeRemainingBits();
			for (int i = 0; i < 32; i++)
			{
				// The second column of every row holds a 4-bit value from the stream; rows 32 to
				// 34 carry the values 259, 515 and 523 that the loop below splits into copy and
				// zero runs.
				runCodeTable[i] = new long[] { i, provider.ReadBits(4L), 0L, 0L };
			}
			runCodeTable[32] = new long[] { 259L, provider.ReadBits(4L), 2L, 0L };
			runCodeTable[33] = new long[] { 515L, provider.ReadBits(4L), 3L, 0L };
			runCodeTable[34] = new long[] { 523L, provider.ReadBits(4L), 7L, 0L };
			runCodeTable[35] = new long[] { 0L, 0L, CodeTableDecoder.TerminatorMarker };
			runCodeTable = CodeTableDecoder.AssignCodes(runCodeTable, 35);

			for (int i = 0; i <= symbolCount; i++)
			{
				symbolCodeTable[i] = new long[] { i, 0L, 0L, 0L };
			}

			int position = 0;
			// Decoded values fill the second column of successive symbol rows: above 512 writes
			// value minus 512 zeros, 257 to 512 copies the previous entry value minus 256 times,
			// and anything else is stored as is. For example 515 writes 3 zeros and 260 copies the
			// previous value 4 times; runs stop at symbolCount.
			while (position < symbolCount)
			{
				long code = reader.DecodeSymbol(runCodeTable).GetValue();
				if (code > 512L)
				{
					code -= 512L;
					for (; code != 0L && position < symbolCount; code--)
					{
						symbolCodeTable[position++][1] = 0L;
					}
				}
				else if (code > 256L)
				{
					// A copy run needs a previous entry, so it cannot start the table.
					if (position == 0)
					{
						throw new InvalidDataException();
					}
					code -= 256L;
					for (; code != 0L && position < symbolCount; position++, code--)
					{
						symbolCodeTable[position][1] = symbolCodeTable[position - 1][1];
					}
				}
				else
				{
					symbolCodeTable[position++][1] = code;
				}
			}
			symbolCodeTable[symbolCount][1] = 0L;
			symbolCodeTable[symbolCount][2] = CodeTableDecoder.TerminatorMarker;
			symbolCodeTable = CodeTableDecoder.AssignCodes(symbolCodeTable, (int)symbolCount);
			provider.ConsumeRemainingBits();
		}
		else
		{
			// Arithmetic path: no symbol code table, and the integer contexts are reset using
			// codeLength before the decoder starts.
			symbolCodeTable = null;
			writer.ResetIntegerContexts((int)codeLength);
			writer.Start();
		}

		bool refine = regionFlags.GetFlag(StringResources.GetString(1601140024)) != 0;
		long stripSizeLog = regionFlags.GetFlag(StringResources.GetString(1601139976));
		int cornerMode = regionFlags.GetFlag(StringResources.GetString(1601140048));
		int operatorMode = regionFlags.GetFlag(StringResources.GetString(1601140033));
		bool transposed = regionFlags.GetFlag(StringResources.GetString(1601140082)) != 0;
		int defaultPixel = regionFlags.GetFlag(StringResources.GetString(1601140067));
		int offsetValue = regionFlags.GetFlag(StringResources.GetString(1601140133));
		int refinementTemplate = regionFlags.GetFlag(StringResources.GetString(1601140154));
		if (refine)
		{
			writer.ResetRefinementContexts(refinementTemplate, (Filter)null);
		}

		Entry region = new Entry(regionWidth, regionHeight, writer, reader, options);
		region.DecodeTextRegion(useHuffman, refine, instanceCount, stripSizeLog, symbolCount, symbolCodeTable, codeLength, symbols,
			cornerMode, operatorMode, transposed, defaultPixel, offsetValue,
			firstSTable, deltaSTable, deltaTTable, refDWTable, refDHTable, refDXTable, refDYTable, refSizeTable,
			refinementTemplate, this.adaptiveX, this.adaptiveY, provider);

		// Immediate regions are combined into the bitmap of their associated page at the region
		// offset with the segment's combination operator.
		if (this.immediate)
		{
			Entry page = provider.FindPageInformation(handler.GetPageAssociation()).GetBitmap();
			if (StreamParser.Verbose)
			{
				Console.WriteLine(page + StringResources.GetString(1601129648) + region);
			}
			int combination = regionSegmentFlags.GetFlag(RegionSegmentFlags.CombinationOperatorKey);
			page.Combine(region, regionX, regionY, combination);
		}
		else
		{
			// Otherwise the region is tagged with this segment's number and stored on the
			// provider.
			region.SetNumber(GetHandler().GetSegmentNumber());
			provider.AddEntry(region);
		}
		provider.ConsumeRemainingBits();
	}

	/// <summary>
	/// Reads the 2-byte region flags, the 2-byte table flags only when the flag that Execute treats
	/// as useHuffman is set, and four adaptive values only for refinement with template 0, in that
	/// order.
	/// </summary>
	private void ReadRegionHeader()
	{
		short[] flagBytes = new short[2];
		provider.ReadBytes(flagBytes);
		int value = ByteConverter.ToInt16(flagBytes);
		regionFlags.ApplyFlags(value);
		if (StreamParser.Verbose)
		{
			Console.WriteLine(StringResources.GetString(1601139902) + value.ToString());
		}

		if (regionFlags.GetFlag(StringResources.GetString(1601140014)) != 0)
		{
			short[] tableBytes = new short[2];
			provider.ReadBytes(tableBytes);
			value = ByteConverter.ToInt16(tableBytes);
			this.tableFlags.ApplyFlags(value);
			if (StreamParser.Verbose)
			{
				Console.WriteLine(StringResources.GetString(1601139939) + value.ToString());
			}
		}

		bool refine = regionFlags.GetFlag(StringResources.GetString(1601140024)) != 0;
		int refinementTemplate = regionFlags.GetFlag(StringResources.GetString(1601140154));
		if (refine && refinementTemplate == 0)
		{
			this.adaptiveX[0] = base.ReadFlags();
			this.adaptiveY[0] = base.ReadFlags();
			this.adaptiveX[1] = base.ReadFlags();
			this.adaptiveY[1] = base.ReadFlags();
		}
	}

	public TextRegionFlags GetRegionFlags()
	{
		return regionFlags;
	}

	public TextRegionHuffmanFlags GetTableFlags()
	{
		return tableFlags;
	}
}
