/// <summary>
/// Computes SHA-1 digests incrementally. Input bytes are gathered four at a time into big-endian
/// words; sixteen words fill x, and each full block updates the five chaining values h1 to h5.
/// CopyDigestTo pads the message, appends its bit length, writes the 20-byte digest and resets, so
/// the same instance can hash the next message. Clone and CopyFrom duplicate the whole state, so a
/// prefix hashed once can be continued in several ways.
/// </summary>
internal sealed class Sha1Hasher {
	private byte[] wordBuffer;
	private int wordBufferOffset;
	/// <summary>
	/// Bytes written so far; the length placed in the padding is derived from it.
	/// </summary>
	private long byteCount;
	private uint h1;
	private uint h2;
	private uint h3;
	private uint h4;
	private uint h5;
	private int xOffset;
	/// <summary>
	/// First holds the 16 input words, then the full 80-word schedule; xOffset counts the input
	/// words filled.
	/// </summary>
	private uint[] x = new uint[80];

	public Sha1Hasher() {
		wordBuffer = new byte[4];
		Reset();
	}
	
	public Sha1Hasher(Sha1Hasher other) {
		this.CopyState(other);
	}
	
	public void WriteByte(byte input) {
		wordBuffer[wordBufferOffset++] = input;
		if (wordBufferOffset == wordBuffer.Length) {
			AddWord(wordBuffer, 0);
			wordBufferOffset = 0;
		}
		byteCount++;
	}
	
	public void WriteBytes(byte[] input, int offset, int length) {
		length = System.Math.Max(0, length);
		int processed = 0;
		// A partly filled word is completed first, so later words can be read straight from input.
		if (wordBufferOffset != 0) {
			while (processed < length) {
				wordBuffer[wordBufferOffset++] = input[(offset + processed++)];
				if (wordBufferOffset == 4) {
					AddWord(wordBuffer, 0);
					wordBufferOffset = 0;
					break;
				}
			}
		}
		// Whole words are read directly from input. With 2 bytes already buffered and length 11, 2
		// bytes finish the word, limit becomes 10 so two words follow, and the last byte is
		// buffered.
		for (int limit = (((length - processed) & -4) + processed); processed < limit; processed += 4) {
			AddWord(input, (offset + processed));
		}
		while (processed < length) {
			wordBuffer[wordBufferOffset++] = input[(offset + processed++)];
		}
		byteCount = (byteCount + length);
	}
	
	public void PadAndProcess() {
		// The bit length is taken before padding, because the padding bytes below also raise
		// byteCount.
		long bitLength = (byteCount << 3);
		// 128 is the single 1 bit that starts the padding; zeros then fill up to a word boundary.
		WriteByte(128);
		while (wordBufferOffset != 0) {
			WriteByte(0);
		}
		AppendLength(bitLength);
		ProcessBlock();
	}
	
	public int GetBlockSize() {
		return 64;
	}
	
	private void CopyState(Sha1Hasher other) {
		wordBuffer = new byte[other.wordBuffer.Length];
		System.Buffer.BlockCopy(other.wordBuffer, 0, wordBuffer, 0, other.wordBuffer.Length);
		wordBufferOffset = other.wordBufferOffset;
		byteCount = other.byteCount;
		h1 = other.h1;
		h2 = other.h2;
		h3 = other.h3;
		h4 = other.h4;
		h5 = other.h5;
		System.Array.Copy(other.x, 0, x, 0, other.x.Length);
		xOffset = other.xOffset;
	}
	
	public int GetDigestLength() {
		return 20;
	}
	
	public void AddWord(byte[] input, int offset) {
		x[xOffset] = ReadUInt32BigEndian(input, offset);
		xOffset++;
		if (xOffset == 16) {
			ProcessBlock();
		}
	}
	
	public void AppendLength(long bitLength) {
		// The length needs words 14 and 15. If fewer than two words are free, the current block is
		// processed first and the length goes into a fresh, zeroed block; any words between are
		// already zero.
		if (xOffset > 14) {
			ProcessBlock();
		}
		x[14] = ((uint)(bitLength >> 32));
		x[15] = ((uint)(bitLength));
	}
	
	public int CopyDigestTo(byte[] output, int offset) {
		PadAndProcess();
		Sha1Hasher.WriteUInt32BigEndian(h1, output, offset);
		Sha1Hasher.WriteUInt32BigEndian(h2, output, (offset + 4));
		Sha1Hasher.WriteUInt32BigEndian(h3, output, (offset + 8));
		Sha1Hasher.WriteUInt32BigEndian(h4, output, (offset + 12));
		Sha1Hasher.WriteUInt32BigEndian(h5, output, (offset + 16));
		// Reset leaves the instance ready for a new message.
		Reset();
		return 20;
	}
	
	public void Reset() {
		byteCount = 0L;
		wordBufferOffset = 0;
		System.Array.Clear(wordBuffer, 0, wordBuffer.Length);
		// Standard SHA-1 initial chaining values.
		h1 = 1732584193;
		h2 = 4023233417;
		h3 = 2562383102;
		h4 = 271733878;
		h5 = 3285377520;
		xOffset = 0;
		System.Array.Clear(x, 0, x.Length);
	}
	
	/// <summary>
	/// Each result bit comes from v where u has a 1, and from w elsewhere.
	/// </summary>
	private static uint Choose(uint u, uint v, uint w) {
		return (((u & v) | (~u & w)));
	}
	
	private static uint Parity(uint u, uint v, uint w) {
		return ((u ^ v ^ w));
	}
	
	/// <summary>
	/// Each result bit is set when at least two of the inputs have it set.
	/// </summary>
	private static uint Majority(uint u, uint v, uint w) {
		return ((((u & v) | (u & w)) | (v & w)));
	}
	
	private void ProcessBlock() {
		// Expands the 16 words to 80: each new word is the XOR of four earlier words, rotated left
		// by one.
		for (int word = 16; word < 80; word++) {
			uint temp = (x[word - 3] ^ x[word - 8] ^ x[word - 14] ^ x[word - 16]);
			x[word] = (((temp << 1) | (temp >> 31)));
		}
		uint A = h1;
		uint B = h2;
		uint C = h3;
		uint D = h4;
		uint E = h5;
		int index = 0;
		// Four groups of 20 steps, each with its own function and constant. Each step updates the
		// next register in the cycle instead of shifting A to E along, so five steps bring the
		// roles back to the start.
		for (int round = 0; round < 4; round++) {
			E += ((((A << 5) | (A >> 27)) + Choose(B, C, D) + x[index++] + 1518500249));
			B = ((B << 30) | (B >> 2));
			D += ((((E << 5) | (E >> 27)) + Choose(A, B, C) + x[index++] + 1518500249));
			A = ((A << 30) | (A >> 2));
			C += ((((D << 5) | (D >> 27)) + Choose(E, A, B) + x[index++] + 1518500249));
			E = ((E << 30) | (E >> 2));
			B += ((((C << 5) | (C >> 27)) + Choose(D, E, A) + x[index++] + 1518500249));
			D = ((D << 30) | (D >> 2));
			A += ((((B << 5) | (B >> 27)) + Choose(C, D, E) + x[index++] + 1518500249));
			C = ((C << 30) | (C >> 2));
		}
		for (int round = 0; round < 4; round++) {
			E += ((((A << 5) | (A >> 27)) + Parity(B, C, D) + x[index++] + 1859775393));
			B = ((B << 30) | (B >> 2));
			D += ((((E << 5) | (E >> 27)) + Parity(A, B, C) + x[index++] + 1859775393));
			A = ((A << 30) | (A >> 2));
			C += ((((D << 5) | (D >> 27)) + Parity(E, A, B) + x[index++] + 1859775393));
			E = ((E << 30) | (E >> 2));
			B += ((((C << 5) | (C >> 27)) + Parity(D, E, A) + x[index++] + 1859775393));
			D = ((D << 30) | (D >> 2));
			A += ((((B << 5) | (B >> 27)) + Parity(C, D, E) + x[index++] + 1859775393));
			C = ((C << 30) | (C >> 2));
		}
		for (int round = 0; round < 4; round++) {
			E += ((((A << 5) | (A >> 27)) + Majority(B, C, D) + x[index++] + 2400959708));
			B = ((B << 30) | (B >> 2));
			D += ((((E << 5) | (E >> 27)) + Majority(A, B, C) + x[index++] + 2400959708));
			A = ((A << 30) | (A >> 2));
			C += ((((D << 5) | (D >> 27)) + Majority(E, A, B) + x[index++] + 2400959708));
			E = ((E << 30) | (E >> 2));
			B += ((((C << 5) | (C >> 27)) + Majority(D, E, A) + x[index++] + 2400959708));
			D = ((D << 30) | (D >> 2));
			A += ((((B << 5) | (B >> 27)) + Majority(C, D, E) + x[index++] + 2400959708));
			C = ((C << 30) | (C >> 2));
		}
		for (int round = 0; round < 4; round++) {
			E += ((((A << 5) | (A >> 27)) + Parity(B, C, D) + x[index++] + 3395469782));
			B = ((B << 30) | (B >> 2));
			D += ((((E << 5) | (E >> 27)) + Parity(A, B, C) + x[index++] + 3395469782));
			A = ((A << 30) | (A >> 2));
			C += ((((D << 5) | (D >> 27)) + Parity(E, A, B) + x[index++] + 3395469782));
			E = ((E << 30) | (E >> 2));
			B += ((((C << 5) | (C >> 27)) + Parity(D, E, A) + x[index++] + 3395469782));
			D = ((D << 30) | (D >> 2));
			A += ((((B << 5) | (B >> 27)) + Parity(C, D, E) + x[index++] + 3395469782));
			C = ((C << 30) | (C >> 2));
		}
		h1 += A;
		h2 += B;
		h3 += C;
		h4 += D;
		h5 += E;
		xOffset = 0;
		// Only the 16 input words need clearing; words 16 to 79 are rebuilt from them for the next
		// block.
		System.Array.Clear(x, 0, 16);
	}
	
	private static void WriteUInt32BigEndian(uint value, byte[] buffer, int offset) {
		buffer[offset] = ((byte)(value >> 24));
		buffer[(offset + 1)] = ((byte)(value >> 16));
		buffer[(offset + 2)] = ((byte)(value >> 8));
		buffer[(offset + 3)] = ((byte)(value));
	}
	
	private static uint ReadUInt32BigEndian(byte[] buffer, int offset) {
		// The first byte becomes the most significant.
		return ((uint)((buffer[offset] << 24) | (buffer[(offset + 1)] << 16) | (buffer[(offset + 2)] << 8) | (buffer[(offset + 3)])));
	}
	
	public Sha1Hasher Clone() {
		return new Sha1Hasher(this);
	}
	
	public void CopyFrom(Sha1Hasher other) {
		this.CopyState(other);
	}
}
