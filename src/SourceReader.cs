internal sealed class SourceReader : System.IDisposable
{
    private ByteStreamBase stream;

    private byte[] buffer;

    private System.Text.Decoder decoder;

    private byte[] charBytes;

    private char[] singleChar;

    private char[] charBuffer;

    private int maxCharsSize;

    private bool twoBytesPerChar;

    private bool isPacketSource;

    private byte[] scratch;

    private System.IO.MemoryStream scratchStream;

    private System.IO.BinaryReader scratchReader;

    /// <summary>
    /// The buffer is at least 16 bytes so FillBuffer can hold a whole decimal. maxCharsSize is the
    /// most chars 128 bytes can decode to, matching the 128-byte chunks in ReadString.
    /// </summary>
    private SourceReader(ByteStreamBase input, System.Text.Encoding encoding)
    {
        if (input == null)
        {
            throw new System.ArgumentNullException();
        }

        if (encoding == null)
        {
            throw new System.ArgumentNullException();
        }

        if (!input.CanRead)
        {
            throw new System.ArgumentException();
        }

        this.stream = input;
        this.decoder = encoding.GetDecoder();
        this.maxCharsSize = encoding.GetMaxCharCount(128);
        int size = encoding.GetMaxByteCount(1);

        if (size < 16)
        {
            size = 16;
        }

        this.buffer = new byte[size];
        this.charBuffer = null;
        this.charBytes = null;
        // UTF-16 input needs two bytes per char, which InternalReadChars and InternalReadOneChar
        // rely on when sizing their reads.
        this.twoBytesPerChar = encoding is System.Text.UnicodeEncoding;
        this.isPacketSource = this.stream is PacketSource;
    }

    public ByteStreamBase GetSource()
    {
        return this.stream;
    }

    public void Close()
    {
        this.Dispose(true);
    }

    /// <summary>
    /// The field is cleared before Close so that later calls fail in EnsureOpen instead of touching
    /// the closed stream.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposing)
        {
            ByteStreamBase copy = this.stream;
            this.stream = null;

            if (copy != null)
            {
                copy.Close();
            }
        }

        this.stream = null;
        this.buffer = null;
        this.decoder = null;
        this.charBytes = null;
        this.singleChar = null;
        this.charBuffer = null;
    }

    void System.IDisposable.Dispose()
    {
        this.Dispose(true);
    }

    public int PeekChar()
    {
        EnsureOpen();
        // The position cannot be restored without seeking, so a non-seekable stream always reports
        // -1 here, even with data left.
        if (!this.stream.CanSeek)
        {
            return -1;
        }

        long position = this.stream.Position;
        int result = this.ReadChar();
        this.stream.SetPosition(position);
        return result;
    }

    public int ReadChar()
    {
        EnsureOpen();
        return this.InternalReadOneChar();
    }

    public bool ReadBoolean()
    {
        FillBuffer(1);
        return this.buffer[0] != 0;
    }

    public byte ReadByte()
    {
        EnsureOpen();
        int value = this.stream.ReadByte();

        // End of stream throws here instead of returning -1 as ReadChar does.
        if (value == -1)
        {
            throw new System.Exception();
        }

        return (byte)value;
    }

    public sbyte ReadSByte()
    {
        FillBuffer(1);
        return (sbyte)this.buffer[0];
    }

    public char ReadCharOrThrow()
    {
        int value = this.ReadChar();
        if (value == -1)
        {
            throw new System.Exception();
        }

        return (char)value;
    }

    /// <summary>
    /// Bit 31 of flags is the sign and bits 16 to 23 are the scale, e.g. 0x80020000 gives a
    /// negative value with two decimal places.
    /// </summary>
    private static decimal CreateDecimal(int lo, int mid, int hi, int flags)
    {
        bool isNegative = (flags & int.MinValue) != 0;
        byte scale = (byte)(flags >> 16);
        return new decimal(lo, mid, hi, isNegative, scale);
    }

    /// <summary>
    /// Needs at least 16 bytes. Each group of four is read little-endian as lo, mid, hi and flags.
    /// </summary>
    internal static decimal DecimalFromBytes(byte[] bytes)
    {
        int lo = bytes[0] | bytes[1] << 8 | bytes[2] << 16 | bytes[3] << 24;
        int mid = bytes[4] | bytes[5] << 8 | bytes[6] << 16 | bytes[7] << 24;
        int hi = bytes[8] | bytes[9] << 8 | bytes[10] << 16 | bytes[11] << 24;
        int flags = bytes[12] | bytes[13] << 8 | bytes[14] << 16 | bytes[15] << 24;
        return CreateDecimal(lo, mid, hi, flags);
    }

    public string ReadString()
    {
		int length;
		int position = 0;
		EnsureOpen();
		// The prefix counts bytes, not characters. A fifth prefix byte can set bit 31, which gives
		// the negative length rejected below.
		length = this.Read7BitEncodedInt();
		if (length < 0)
		{
			throw new System.IO.IOException();
		}
		if (length == 0)
		{
			return string.Empty;
		}
		if (this.charBytes == null)
		{
			this.charBytes = new byte[128];
		}
		if (this.charBuffer == null)
		{
			this.charBuffer = new char[this.maxCharsSize];
		}
		System.Text.StringBuilder builder = null;
		do
		{
			int readLength, charsRead;
			// Reads at most 128 bytes at a time. The decoder keeps a split multi-byte sequence
			// until the next chunk completes it.
			int chunk = ((length - position <= 128) ? (length - position) : 128);
			readLength = this.stream.Read(this.charBytes, 0, chunk);
			if (readLength == 0)
			{
				throw new System.Exception();
			}
			charsRead = this.decoder.GetChars(this.charBytes, 0, readLength, this.charBuffer, 0);
			// Fast path for when the whole string arrives in the first read, which avoids the
			// StringBuilder.
			if (position == 0 && readLength == length)
			{
				return new string(this.charBuffer, 0, charsRead);
			}
			if (builder == null)
			{
				builder = new System.Text.StringBuilder(length);
			}
			builder.Append(this.charBuffer, 0, charsRead);
			position += readLength;
		}
		while (position < length);
		return builder.ToString();
    }

    public int ReadChars(char[] chars, int index, int count)
    {
        if (chars == null)
        {
            throw new System.ArgumentNullException(StringResources.GetString(1601133687), StringResources.GetString(1601133692));
        }

        if (index < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        if (count < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        if (chars.Length - index < count)
        {
            throw new System.ArgumentException();
        }

        EnsureOpen();
        return this.InternalReadChars(chars, index, count);
    }

    /// <summary>
    /// Returns fewer than count chars only when the stream runs out. The byte request is the number
    /// of chars still wanted, doubled for UTF-16 and capped at 128.
    /// </summary>
    private int InternalReadChars(char[] chars, int index, int count)
    {
        int charsRead = 0;
        int numBytes = 0;
        int remaining = count;

        if (this.charBytes == null)
        {
            this.charBytes = new byte[128];
        }

        while (remaining > 0)
        {
            numBytes = remaining;

            if (this.twoBytesPerChar)
            {
                numBytes <<= 1;
            }

            if (numBytes > 128)
            {
                numBytes = 128;
            }

            // A PacketSource is decoded in place from its own buffer at its current position. Skip
            // returns how many bytes it actually advanced.
            if (this.isPacketSource)
            {
                PacketSource source = (PacketSource)this.stream;
                int start = source.GetPosition();
                numBytes = source.Skip(numBytes);

                if (numBytes == 0)
                {
                    return count - remaining;
                }

                charsRead = this.decoder.GetChars(source.GetBuffer(), start, numBytes, chars, index);
            }
            else
            {
                numBytes = this.stream.Read(this.charBytes, 0, numBytes);

                if (numBytes == 0)
                {
                    return count - remaining;
                }

                charsRead = this.decoder.GetChars(this.charBytes, 0, numBytes, chars, index);
            }

            remaining -= charsRead;
            index += charsRead;
        }

        return count;
    }

    /// <summary>
    /// Reads one byte, or two for UTF-16, per pass and repeats until the decoder yields a char,
    /// since a multi-byte sequence can take several passes. Returns -1 only when the first byte of
    /// a pass is missing.
    /// </summary>
    private int InternalReadOneChar()
    {
        int charsRead = 0;
        int numBytes = 0;
        long position = 0L;

        if (this.stream.CanSeek)
        {
            position = this.stream.Position;
        }

        if (this.charBytes == null)
        {
            this.charBytes = new byte[128];
        }

        if (this.singleChar == null)
        {
            this.singleChar = new char[1];
        }

        do
        {
            numBytes = (this.twoBytesPerChar ? 2 : 1);
            int value = this.stream.ReadByte();
            this.charBytes[0] = (byte)value;

            if (value == -1)
            {
                numBytes = 0;
            }

            if (numBytes == 2)
            {
                value = this.stream.ReadByte();
                this.charBytes[1] = (byte)value;

                if (value == -1)
                {
                    numBytes = 1;
                }
            }

            if (numBytes == 0)
            {
                return -1;
            }

            try
            {
                charsRead = this.decoder.GetChars(this.charBytes, 0, numBytes, this.singleChar, 0);
            }
            catch
            {
                // Moves back to where the call started (origin 1 is the current position), so a
                // failed decode consumes no bytes on a seekable stream.
                if (this.stream.CanSeek)
                {
                    this.stream.Seek(position - this.stream.Position, 1);
                }

                throw;
            }
        }
        while (charsRead == 0);

        return this.singleChar[0];
    }

    public char[] ReadCharArray(int count)
    {
        EnsureOpen();

        if (count < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        char[] chars = new char[count];
        int charsRead = this.InternalReadChars(chars, 0, count);

        if (charsRead != count)
        {
            char[] copy = new char[charsRead];
            // BlockCopy counts bytes, hence two per char.
            System.Buffer.BlockCopy(chars, 0, copy, 0, 2 * charsRead);
            chars = copy;
        }

        return chars;
    }

    public int ReadBytesInto(byte[] bytes, int index, int count)
    {
        if (bytes == null)
        {
            throw new System.ArgumentNullException();
        }

        if (index < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        if (count < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        if (bytes.Length - index < count)
        {
            throw new System.ArgumentException();
        }

        EnsureOpen();
        // This is a single Read, so it may return fewer than count bytes.
        return this.stream.Read(bytes, index, count);
    }

    private void EnsureOpen()
    {
		if (this.stream == null)
		{
			throw new System.Exception();
		}
    }

    public byte[] ReadBytes(int count)
    {
        if (count < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        EnsureOpen();
        byte[] result = new byte[count];
        int total = 0;

        // Loops because Read may return fewer bytes than asked. An early end yields a shorter,
        // trimmed array instead of throwing.
        do
        {
            int read = this.stream.Read(result, total, count);

            if (read == 0)
            {
                break;
            }

            total += read;
            count -= read;
        }
        while (count > 0);

        if (total != result.Length)
        {
            byte[] copy = new byte[total];
            System.Buffer.BlockCopy(result, 0, copy, 0, total);
            result = copy;
        }

        return result;
    }

    /// <summary>
    /// count must not exceed the buffer length, which is at least 16. If the stream ends first this
    /// throws, and the bytes already read stay consumed.
    /// </summary>
    private void FillBuffer(int count)
    {
        EnsureOpen();
        int offset = 0;
        int read;

        if (count == 1)
        {
            read = this.stream.ReadByte();

            if (read == -1)
            {
                throw new System.Exception();
            }

            this.buffer[0] = (byte)read;
        }
        else
        {
            do
            {
                read = this.stream.Read(this.buffer, offset, count - offset);

                if (read == 0)
                {
                    throw new System.Exception();
                }

                offset += read;
            }
            while (offset < count);
        }
    }

    /// <summary>
    /// Seven bits per byte, lowest group first, with the high bit set on every byte but the last. A
    /// fifth byte with the high bit set throws FormatException. E.g. 0xAC 0x02 gives 44 + 2 × 128 =
    /// 300.
    /// </summary>
    internal int Read7BitEncodedInt()
    {
        int result = 0;
        int shift = 0;

        while (true)
        {
            if (shift == 35)
            {
                throw new System.FormatException();
            }

            byte current = ReadByte();
            result |= (current & 127) << shift;

            shift += 7;

            if ((current & 128) == 0)
            {
                break;
            }
        }

        return result;
    }

    public int ReadInt32()
    {
        if (this.isPacketSource)
        {
            return ((PacketSource)this.stream).ReadInt32();
        }

        FillBuffer(4);
        // Byte 0 gives bits 0 to 7, byte 2 bits 8 to 15, byte 3 bits 16 to 23 and byte 1 bits 24
        // to 31, so 01 02 03 04 gives 0x02040301.
        return this.buffer[1] << 24 | this.buffer[0] | this.buffer[2] << 8 | this.buffer[3] << 16;
    }

    public uint ReadUInt32()
    {
        FillBuffer(4);
        // Plain little-endian order, unlike ReadInt32: 01 02 03 04 gives 0x04030201.
        return (uint)(this.buffer[3] << 24 | this.buffer[1] << 8 | this.buffer[2] << 16 | this.buffer[0]);
    }

    public long ReadInt64()
    {
        FillBuffer(8);
        byte[] array = this.buffer;
        // The low word comes from bytes 3, 4, 5, 7 and the high word from bytes 2, 0, 6, 1, each
        // listed from least significant. The uint cast keeps the low word from sign-extending into
        // the high word.
        return (uint)(array[7] << 24 | array[3] | array[5] << 16 | array[4] << 8) | (long)(array[0] << 8 | array[6] << 16 | array[2] | array[1] << 24) << 32;
    }

    public ulong ReadUInt64()
    {
        FillBuffer(8);
        byte[] array = this.buffer;
        // The low word comes from bytes 0, 5, 3, 7 and the high word from bytes 1, 2, 4, 6, each
        // listed from least significant.
        return (ulong)((uint)(array[5] << 8 | array[0] | array[7] << 24 | array[3] << 16) | (long)(array[2] << 8 | array[6] << 24 | array[1] | array[4] << 16) << 32);
    }

    public short ReadInt16()
    {
        FillBuffer(2);
        byte[] array = this.buffer;
        // Big-endian, so 01 02 gives 258.
        return (short)(array[0] << 8 | array[1]);
    }

    public ushort ReadUInt16()
    {
        FillBuffer(2);
        byte[] array = this.buffer;
        return (ushort)(array[0] << 8 | array[1]);
    }

    /// <summary>
    /// One 16-byte buffer is shared by all float and decimal reads. Bytes left over from an earlier
    /// read are never read back.
    /// </summary>
    private byte[] GetScratchBuffer()
    {
        byte[] result = this.scratch;

        if (result == null)
        {
            result = new byte[16];
            this.scratch = result;
        }

        return result;
    }

    public float ReadSingle()
    {
        FillBuffer(4);
        byte[] array = this.buffer;
        byte[] array2 = GetScratchBuffer();
        array2[3] = array[3];
        array2[1] = array[1];
        array2[2] = array[2];
        array2[0] = array[0];
        // The bytes are copied in their original order, and BinaryReader reads them as a
        // little-endian single.
        return GetBinaryReader(array2).ReadSingle();
    }

    public double ReadDouble()
    {
        FillBuffer(8);
        byte[] array = this.buffer;
        byte[] array2 = GetScratchBuffer();
        // Scratch bytes 0 to 7 take input bytes 5, 7, 0, 3, 2, 1, 6, 4 before BinaryReader reads
        // them little-endian.
        array2[2] = array[0];
        array2[4] = array[2];
        array2[7] = array[4];
        array2[1] = array[7];
        array2[5] = array[1];
        array2[6] = array[6];
        array2[0] = array[5];
        array2[3] = array[3];
        return GetBinaryReader(array2).ReadDouble();
    }

    public decimal ReadDecimal()
    {
        FillBuffer(16);
        byte[] array = this.buffer;
        byte[] array2 = GetScratchBuffer();
        array2[9] = array[6];
        array2[8] = array[9];
        array2[5] = array[4];
        array2[1] = array[15];
        array2[6] = array[7];
        array2[13] = array[12];
        array2[2] = array[13];
        array2[12] = array[10];
        array2[15] = array[2];
        array2[0] = array[3];
        array2[11] = array[5];
        array2[10] = array[0];
        array2[3] = array[8];
        array2[14] = array[14];
        array2[7] = array[1];
        array2[4] = array[11];

        // The reordered bytes form lo, mid, hi and flags. A scale above 28 makes the decimal
        // constructor throw.
        return DecimalFromBytes(array2);
    }

    /// <summary>
    /// Reuses a single MemoryStream and reader. The write overwrites from position 0, and the
    /// position is rewound so reads start at the new bytes. All 16 scratch bytes are written, so
    /// the stream grows past its initial capacity of 8.
    /// </summary>
    private System.IO.BinaryReader GetBinaryReader(byte[] bytes)
    {
        System.IO.MemoryStream memoryStream = this.scratchStream;
        System.IO.BinaryReader binaryReader = this.scratchReader;

        if (memoryStream == null)
        {
            memoryStream = new System.IO.MemoryStream(8);
            this.scratchStream = memoryStream;
            this.scratchReader = binaryReader = new System.IO.BinaryReader(memoryStream);
        }
        else
        {
            binaryReader.BaseStream.Position = 0L;
        }

        memoryStream.Write(bytes, 0, bytes.Length);
        memoryStream.Position = 0L;
        return binaryReader;
    }
}
