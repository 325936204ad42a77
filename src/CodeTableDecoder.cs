/// <summary>
/// Decodes prefix-coded symbols read bit by bit from a BitReader, using tables whose rows hold a
/// base value, a code length, an extra-bits count or marker, and a code, in columns 0 to 3.
/// DecodeSymbol reads just enough bits to test each row in order. On a match it returns the base
/// value, adjusted by any extra bits read after the code. AssignCodes prepares a jagged table for
/// that walk: it orders rows by code length and gives them canonical codes. The two DecodeSymbol
/// overloads apply the same logic to rectangular and jagged tables.
/// </summary>
public sealed class CodeTableDecoder {
	
	/// <summary>
	/// In column 2, this marks a row whose value comes from a following 32-bit field subtracted
	/// from the base value.
	/// </summary>
	public static long Marker32;
	
	/// <summary>
	/// In column 2, this marks a code that decodes to a failed result.
	/// </summary>
	public static long InvalidMarker;
	
	/// <summary>
	/// Column-2 value of the row that ends a table; decoding and AssignCodes both stop at this row.
	/// </summary>
	public static long TerminatorMarker;
	private BitReader reader;
	
	public static long[,] CodeTableOne;
	
	public static long[,] CodeTableTwo;
	
	public static long[,] CodeTableThree;
	
	public static long[,] CodeTableFour;
	
	public static long[,] CodeTableFive;
	
	public static long[,] CodeTableSix;
	
	public static long[,] CodeTableSeven;
	
	public static long[,] CodeTableEight;
	
	public static long[,] CodeTableNine;
	
	public static long[,] CodeTableTen;
	
	public static long[,] CodeTableEleven;
	
	public static long[,] CodeTableTwelve;
	
	public static long[,] CodeTableThirteen;
	
	public static long[,] CodeTableFourteen;
	
	public static long[,] CodeTableFifteen;
	
	public CodeTableDecoder(BitReader bitReader) {
		reader = bitReader;
	}
	
	public FlaggedValue DecodeSymbol(long[,] table) {
		int row;
		int bitCount = 0;
		int code = 0;
		// bitCount and code carry over from row to row, so rows must come in nondecreasing code
		// length. For example, after a 2-bit row reads 11, a 3-bit row reads one more bit and
		// tests 110 or 111.
		for (row = 0; table[row, 2] != TerminatorMarker; row++) {
			while (bitCount < table[row, 1]) {
				int bit = reader.ReadBit();
				code = ((code << 1) | bit);
				bitCount++;
			}
			if (code == table[row, 3]) {
				if (table[row, 2] == InvalidMarker) {
					return new FlaggedValue(-1, false);
				} else if (table[row, 2] == Marker32) {
					int offset = reader.ReadBits(32L);
					return new FlaggedValue((table[row, 0] - offset), true);
				} else if (table[row, 2] > 0L) {
					int offset = reader.ReadBits(table[row, 2]);
					return new FlaggedValue((table[row, 0] + offset), true);
				} else {
					return new FlaggedValue(table[row, 0], true);
				}
			}
		}
		// Reaching the terminator without a match gives the same result as an invalid code.
		return new FlaggedValue(-1, false);
	}
	
	public FlaggedValue DecodeSymbol(long[][] table) {
		int row;
		int bitCount = 0;
		int code = 0;
		for (row = 0; table[row][2] != TerminatorMarker; row++) {
			while (bitCount < table[row][1]) {
				int bit = reader.ReadBit();
				code = ((code << 1) | bit);
				bitCount++;
			}
			if (code == table[row][3]) {
				if (table[row][2] == InvalidMarker) {
					return new FlaggedValue(-1, false);
				} else if (table[row][2] == Marker32) {
					int offset = reader.ReadBits(32L);
					return new FlaggedValue((table[row][0] - offset), true);
				} else if (table[row][2] > 0L) {
					int offset = reader.ReadBits(table[row][2]);
					return new FlaggedValue((table[row][0] + offset), true);
				} else {
					return new FlaggedValue(table[row][0], true);
				}
			}
		}
		return new FlaggedValue(-1, false);
	}
	
	/// <summary>
	/// Needs count rows plus the terminator row at index count. It sorts by length in place, with
	/// zero-length rows ignored, then numbers the sorted rows with canonical codes.
	/// </summary>
	public static long[][] AssignCodes(long[][] table, int count) {
		long index = 0;
		while (index < count) {
			long shortest = index;
			while ((shortest < count) && (table[shortest][1] == 0)) {
				shortest++;
			}
			if (shortest == count) {
				break;
			}
			long other = (shortest + 1);
			while (other < count) {
				// The strict < keeps the earliest of equally short rows, and the shift below keeps
				// the rest in order, so ties keep their input order.
				if ((table[other][1] > 0) && (table[other][1] < table[shortest][1])) {
					shortest = other;
				}
				other++;
			}
			if (shortest != index) {
				long[] entry = table[shortest];
				other = shortest;
				while (other > index) {
					table[other] = table[(other - 1)];
					other--;
				}
				table[index] = entry;
			}
			index++;
		}
		// index now equals the number of rows with nonzero length; copying the terminator there
		// hides any zero-length rows left behind it.
		table[index] = table[count];
		index = 0;
		long code = 0;
		table[index++][3] = code++;
		while (table[index][2] != TerminatorMarker) {
			// Each code is the previous code plus one, shifted left by the growth in length.
			// Lengths 1, 2, 3, 3 give the codes 0, 2 (10), 6 (110) and 7 (111).
			code = (code << ((int)(table[index][1] - table[(index - 1)][1])));
			table[index][3] = code++;
			index++;
		}
		return table;
	}
}
