/*
 * Parses a segmented binary stream. Parse checks an eight-byte file id and, when it is present,
 * reads the file flags and an optional page count. ReadSegments then reads segment headers in
 * sequence, builds a BaseProcessor for each by type number, and runs them either as they are read
 * or, in random-access mode, all together after the last header. The public ReadBits, ReadByte and
 * similar methods forward to the one current BitReader. Segments, entries and the three decoders
 * live on the instance, and every Parse call resets and rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.IO;

public sealed partial class StreamParser
{
    /// <summary>
    /// Static, so it is shared by all instances; when true, each parse step prints to the console.
    /// </summary>
    public static bool Verbose;

    /// <summary>
    /// Replaced during Parse, first for the data, possibly for the key and then for the data again.
    /// Every read and forwarding method uses whichever reader is current.
    /// </summary>
    private BitReader reader;

    /// <summary>
    /// The three decoders are constructed on the reader current at that moment, and Parse rebuilds
    /// them on the data reader at its end.
    /// </summary>
    private BlockDecoder blockDecoder;

    private CodeTableDecoder codeTableDecoder;

    private OptionSet optionSet;

    private bool pageCountKnown;

    /// <summary>
    /// Decides whether segments run as soon as their header is read (false) or all together after
    /// the headers (true).
    /// </summary>
    private bool randomAccess;

    /// <summary>
    /// -1 means not known. A stream without the file id gets 1, and a stream with it reads the
    /// count only when pageCountKnown is set.
    /// </summary>
    private int pageCount = -1;

    /// <summary>
    /// Bytes given by SetGlobals; they are parsed only for streams without the file id, before the
    /// data itself.
    /// </summary>
    private byte[] key;

    /// <summary>
    /// Kept in read order. For a stream without the id, the key's segments come first. Types 49 and
    /// 51 are never added.
    /// </summary>
    private List<BaseProcessor> segments = new List<BaseProcessor>();

    private List<Entry> entries = new List<Entry>();

    public StreamParser()
    {
    }

    /// <summary>
    /// Like every forwarding method, this needs Parse to have run first; before that, reader is
    /// null.
    /// </summary>
    public void SkipBytes(int count)
    {
        reader.Skip(count);
    }

    /// <summary>
    /// Must be called before Parse to take effect. ResetState does not clear it, so it stays in use
    /// for later Parse calls.
    /// </summary>
    public void SetGlobals(byte[] value)
    {
        key = value;
    }

    public void Parse(byte[] data, DecodeFlags flags, int start, int count)
    {
        reader = new BitReader(data);
        // Clears the flags, the page count and both lists left by a previous Parse.
        ResetState();
        bool flag = CheckHeader();
        if (Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139692) + flag.ToString());
        }
        // Without the file id, the stream is treated as a single page read sequentially.
        if (!flag)
        {
            pageCountKnown = true;
            randomAccess = false;
            pageCount = 1;
            // The key segments are parsed on their own reader and decoders, and ResetState is not
            // called again, so they stay in segments ahead of the data's. A fresh data reader then
            // starts at byte 0, so the eight id bytes are read again as segment data.
            if (key != null)
            {
                reader = new BitReader(key);
                codeTableDecoder = new CodeTableDecoder(reader);
                optionSet = new OptionSet(reader);
                blockDecoder = new BlockDecoder(reader);
                ReadSegments();
                reader = new BitReader(data);
            }
            else
            {
                // Steps back over the eight bytes CheckHeader consumed, so segment parsing starts
                // at the first byte.
                reader.Skip(-8);
            }
        }
        else
        {
            if (Verbose)
            {
                Console.WriteLine(StringResources.GetString(1601139649));
            }
            ReadHeaderFlags();
            if (Verbose)
            {
                Console.WriteLine(StringResources.GetString(1601139677) + randomAccess.ToString());
                Console.WriteLine(StringResources.GetString(1601139203) + pageCountKnown.ToString());
            }
            // When the count is not known, pageCount stays at -1 from ResetState.
            if (pageCountKnown)
            {
                pageCount = ReadPageCount();
                if (Verbose)
                {
                    Console.WriteLine(StringResources.GetString(1601139227) + pageCount.ToString());
                }
            }
        }
        // These decoders are the ones the getters return after Parse.
        codeTableDecoder = new CodeTableDecoder(reader);
        optionSet = new OptionSet(reader);
        blockDecoder = new BlockDecoder(reader);
        ReadSegments();
    }

    /// <summary>
    /// Reads the eight-byte file id; false when the data does not start with it.
    /// </summary>
    private bool CheckHeader()
    {
        short[] expected = new short[] { 151, 74, 66, 50, 13, 10, 26, 10 };
        short[] header = new short[8];
        // All eight bytes are read before any comparison, so the position always advances by
        // eight, which the Skip(-8) in Parse relies on.
        reader.ReadBytes(header);
        for (int i = 0; i < expected.Length; i++)
        {
            if (header[i] != expected[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns null before the first Parse.
    /// </summary>
    public CodeTableDecoder GetHuffmanDecoder()
    {
        return codeTableDecoder;
    }

    public OptionSet GetMmrDecoder()
    {
        return optionSet;
    }

    public BlockDecoder GetArithmeticDecoder()
    {
        return blockDecoder;
    }

    private void ResetState()
    {
        pageCountKnown = false;
        randomAccess = false;
        pageCount = -1;
        segments.Clear();
        entries.Clear();
    }

    /// <summary>
    /// Reads headers until the reader is finished or a type-51 header is seen. Each header gets a
    /// fresh IHandler.
    /// </summary>
    private void ReadSegments()
    {
        bool flag = false;
        while (!reader.IsFinished() && !flag)
        {
            IHandler header = new IHandler();
            ReadSegmentHeader(header);
            BaseProcessor segment = null;
            int num = header.GetSegmentType();
            int[] referredToSegmentNumbers = header.GetReferredSegments();
            int num2 = header.GetReferredSegmentCount();
            switch (num)
            {
                case 0:
                    segment = new NameRecord(this);
                    segment.SetHandler(header);
                    break;
                case 4:
                    segment = new ProcessRunner(this, false);
                    segment.SetHandler(header);
                    break;
                case 6:
                case 7:
                    segment = new ProcessRunner(this, true);
                    segment.SetHandler(header);
                    break;
                case 16:
                    segment = new FrameSet(this);
                    segment.SetHandler(header);
                    break;
                case 20:
                    segment = new MultiBlockDecoder(this, false);
                    segment.SetHandler(header);
                    break;
                case 22:
                case 23:
                    segment = new MultiBlockDecoder(this, true);
                    segment.SetHandler(header);
                    break;
                case 36:
                    segment = new SingleBlockDecoder(this, false);
                    segment.SetHandler(header);
                    break;
                case 38:
                case 39:
                    segment = new SingleBlockDecoder(this, true);
                    segment.SetHandler(header);
                    break;
                case 40:
                    segment = new ArrayRecord(this, false, referredToSegmentNumbers, num2);
                    segment.SetHandler(header);
                    break;
                case 42:
                case 43:
                    segment = new ArrayRecord(this, true, referredToSegmentNumbers, num2);
                    segment.SetHandler(header);
                    break;
                case 48:
                    segment = new BlockRecord(this);
                    segment.SetHandler(header);
                    break;
                // Type 49 produces no processor and is neither executed nor added to segments.
                case 49:
                    continue;
                case 50:
                    segment = new PendingItemProcessor(this);
                    segment.SetHandler(header);
                    break;
                // Type 51 ends the loop without producing a processor.
                case 51:
                    flag = true;
                    continue;
                case 62:
                // Any other type, e.g. a profile or table segment, has its data skipped like an
                // extension segment's.
                default:
                    segment = new PendingItemWorker(this);
                    segment.SetHandler(header);
                    break;
            }
            // In sequential mode each segment executes as soon as its header is parsed, before the
            // next header is read.
            if (!randomAccess)
            {
                segment.Execute();
            }
            segments.Add(segment);
        }
        // In random-access mode execution waits until every header has been read, then runs in
        // list order.
        if (randomAccess)
        {
            using (List<BaseProcessor>.Enumerator enumerator = segments.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    BaseProcessor current = enumerator.Current;
                    current.Execute();
                }
            }
        }
    }

    /// <summary>
    /// Returns the first type-48 segment whose page association equals page, or null.
    /// </summary>
    public BlockRecord FindPageInformation(int page)
    {
        foreach (BaseProcessor current in segments)
        {
            if (current.GetHandler().GetSegmentType() == 48 && current.GetHandler().GetPageAssociation() == page)
            {
                return (BlockRecord)current;
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search in read order; with duplicate numbers, the first one wins. Returns null if
    /// nothing matches.
    /// </summary>
    public BaseProcessor FindSegment(int number)
    {
        foreach (BaseProcessor current in segments)
        {
            if (current.GetHandler().GetSegmentNumber() == number)
            {
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// The order matters. ReadReferredSegments needs the count and the segment number read before
    /// it, and the page association width is chosen only after the flags byte is stored. A header
    /// whose type reads as 51 has no data length.
    /// </summary>
    private void ReadSegmentHeader(IHandler header)
    {
        ReadSegmentNumber(header);
        ReadSegmentFlags(header);
        ReadReferredSegmentCount(header);
        ReadReferredSegments(header);
        ReadPageAssociation(header);
        if (header.GetSegmentType() != 51)
        {
            ReadDataLength(header);
        }
    }

    private void ReadPageAssociation(IHandler header)
    {
        int num;
        // A large association takes four bytes; otherwise it is a single byte.
        if (header.HasLargePageAssociation())
        {
            short[] array = new short[4];
            reader.ReadBytes(array);
            num = ByteConverter.ToInt32(array);
        }
        else
        {
            num = reader.ReadByte();
        }
        header.SetPageAssociation(num);
        if (Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139304) + num.ToString());
        }
    }

    private void ReadSegmentNumber(IHandler header)
    {
        short[] array = new short[4];
        reader.ReadBytes(array);
        int num = ByteConverter.ToInt32(array);
        if (Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139271) + num.ToString());
        }
        header.SetSegmentNumber(num);
    }

    private void ReadSegmentFlags(IHandler header)
    {
        short num = reader.ReadByte();
        header.SetFlags(num);
    }

    /// <summary>
    /// The top three bits of the first byte hold the count and the low five bits hold retention
    /// flags. A count of 0 to 4 keeps a single retention value, 7 selects the long form, and 5 or 6
    /// throw.
    /// </summary>
    private void ReadReferredSegmentCount(IHandler header)
    {
        short num = reader.ReadByte();
        int num2 = (num & 224) >> 5;
        short num3 = (short)(num & 31);
        short[] array2;
        if (num2 <= 4)
        {
            array2 = new short[]
            {
                num3
            };
        }
        else
        {
            if (num2 != 7)
            {
                throw new Exception(StringResources.GetString(1601139288) + num2.ToString());
            }
            // The long form masks the count bits off the first byte, adds three more bytes and
            // combines the four with ByteConverter.ToInt32 into the count.
            array2 = new short[4];
            array2[0] = num3;
            for (int i = 1; i < 4; i++)
            {
                array2[i] = reader.ReadByte();
            }
            num2 = ByteConverter.ToInt32(array2);
            // Retention bytes follow, ceil((count+1)/8) of them. For a count of 10: 11/8 = 1.375,
            // ceil(5.375) = 6, and 6 - 4 = 2 bytes. For a count of 7: 8/8 = 1, so 1 byte.
            int retentionLength = (int)Math.Ceiling(4.0 + (double)((long)num2 + 1L) / 8.0) - 4;
            List<short> retention = new List<short>();
            for (int i = 0; i < retentionLength; i++)
            {
                // Running out of input here throws EndOfStreamException instead of reading past
                // the end.
                if (reader.IsFinished())
                {
                    throw new EndOfStreamException();
                }
                retention.Add(reader.ReadByte());
            }
            array2 = retention.ToArray();
        }
        header.SetReferredSegmentCount(num2);
        if (Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139334) + num2.ToString());
        }
        header.SetRetentionFlags(array2);
        if (Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139430));
        }
        if (Verbose)
        {
            for (int j = 0; j < array2.Length; j++)
            {
                Console.WriteLine(array2[j].ToString() + StringResources.GetString(1601129648));
            }
            Console.WriteLine(string.Empty);
        }
    }

    /// <summary>
    /// The width of each referred number depends on this segment's own number. Up to 256 it is one
    /// byte, up to 65536 it is two bytes through ToInt16, and above that four bytes. For example,
    /// segment 300 uses two bytes per reference. The count comes from ReadReferredSegmentCount.
    /// </summary>
    private void ReadReferredSegments(IHandler header)
    {
        int num = header.GetReferredSegmentCount();
        List<int> referred = new List<int>();
        int b = header.GetSegmentNumber();
        if (b <= 256)
        {
            for (int i = 0; i < num; i++)
            {
                if (reader.IsFinished())
                {
                    throw new EndOfStreamException();
                }
                referred.Add(reader.ReadByte());
            }
        }
        else if (b <= 65536)
        {
            short[] array2 = new short[2];
            for (int j = 0; j < num; j++)
            {
                if (reader.IsFinished())
                {
                    throw new EndOfStreamException();
                }
                reader.ReadBytes(array2);
                referred.Add(ByteConverter.ToInt16(array2));
            }
        }
        else
        {
            short[] array3 = new short[4];
            for (int k = 0; k < num; k++)
            {
                if (reader.IsFinished())
                {
                    throw new EndOfStreamException();
                }
                reader.ReadBytes(array3);
                referred.Add(ByteConverter.ToInt32(array3));
            }
        }
        int[] array = referred.ToArray();
        header.SetReferredSegments(array);
        if (Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139454));
            for (int l = 0; l < array.Length; l++)
            {
                Console.WriteLine(array[l].ToString() + StringResources.GetString(1601129648));
            }
            Console.WriteLine(string.Empty);
        }
    }

    /// <summary>
    /// Four bytes combined by ByteConverter.ToInt32.
    /// </summary>
    private int ReadPageCount()
    {
        short[] array = new short[4];
        reader.ReadBytes(array);
        return ByteConverter.ToInt32(array);
    }

    /// <summary>
    /// Four bytes; not called for type 51.
    /// </summary>
    private void ReadDataLength(IHandler header)
    {
        short[] array = new short[4];
        reader.ReadBytes(array);
        int num = ByteConverter.ToInt32(array);
        header.SetDataLength(num);
        if (Verbose)
        {
            Console.WriteLine(StringResources.GetString(1601139418) + num.ToString());
        }
    }

    /// <summary>
    /// Bit 0 clear means random access, and bit 1 clear means the page count follows. For example,
    /// a flags byte of 1 gives sequential mode with a known page count, and 3 gives sequential mode
    /// without one.
    /// </summary>
    private void ReadHeaderFlags()
    {
        short num = reader.ReadByte();

        int num2 = num & 1;
        int num3 = num & 2;
        // Any bit in mask 252 is only reported, even when Verbose is off, and parsing goes on.
        if ((num & 252) != 0)
        {
            Console.WriteLine(StringResources.GetString(1601138990) + num.ToString());
        }
        randomAccess = (num2 == 0);
        pageCountKnown = (num3 == 0);
    }

    public int ReadBits(long count)
    {
        return reader.ReadBits(count);
    }

    public int ReadBit()
    {
        return reader.ReadBit();
    }

    public void ReadBytes(short[] buffer)
    {
        reader.ReadBytes(buffer);
    }

    public void ConsumeRemainingBits()
    {
        reader.ConsumeRemainingBits();
    }

    public short ReadByte()
    {
        return reader.ReadByte();
    }

    /// <summary>
    /// Duplicates are allowed; FindEntry returns the first entry with a matching number.
    /// </summary>
    public void AddEntry(Entry entry)
    {
        entries.Add(entry);
    }

    public Entry FindEntry(int number)
    {
        foreach (Entry current in entries)
        {
            if (current.GetNumber() == number)
            {
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// If FindPageInformation returns null, this dereference throws NullReferenceException.
    /// </summary>
    public Entry GetPageBitmap(int page)
    {
        return FindPageInformation(page).GetBitmap();
    }

    public bool IsPageCountKnown()
    {
        return pageCountKnown;
    }

    public int GetPageCount()
    {
        return pageCount;
    }

    public bool IsRandomAccess()
    {
        return randomAccess;
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see changes and the next Parse clears it.
    /// </summary>
    public List<BaseProcessor> GetSegments()
    {
        return segments;
    }
}
