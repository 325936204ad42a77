using System;
using System.Linq;
using System.IO;

internal static class Ascii85Decoder
{
    private static readonly uint[] pows85 = { 85u * 85 * 85 * 85, 85u * 85 * 85, 85u * 85, 85u, 1u };

    public static byte[] Decode(string s)
    {
        byte[] data = null;
        if (s == null) { throw new Exception(); }

        // This is only a capacity hint. Five input characters give at most four bytes.
        using (MemoryStream outStm = new MemoryStream((s.Length * 4) / 5))
        {
            int tuple = 0;
            uint bit32 = 0;

            // As we process the string, we keep a count mod 5 of how many
            // characters we've read, because we must read exactly five before
            // doing a tetrad of output.

            int len = s.Length;
            for (int i = 0; i < len; ++i)
            {
                char c = s[i];

                /* Check for the special 'z' symbol */

                if ((c == 'z') && (tuple == 0))
                    Output32(outStm, bit32, 0);
                else
                {
                    // Characters outside the Ascii85 range are rejected

                    if ((c < 33) || (c > 117)) { throw new Exception(); }

                    // The checked arithmetic throws OverflowException for a group whose value
                    // exceeds 32 bits.
                    bit32 = checked(bit32 + (uint)((long)pows85[tuple] * (c - 33)));

                    /* Flush tetrad now if we see 5 ASCII chars */

                    if (++tuple == 5)
                    {
                        Output32(outStm, bit32, 0);
                        tuple = 0;
                        bit32 = 0;
                    }
                }
            }

            // Check for left over bytes in the input, and fill by
            // continually adding the highest digit, in base 85.

            if (tuple == 1) { throw new Exception(); }
            else if (tuple > 1)
            {
                /* Fill the input buffer */
                for (int j = tuple; j < 5; ++j)
                    checked { bit32 += 84u * pows85[j]; }
                // Output as many bytes as there are in the unpacked buffer
                Output32(outStm, bit32, 5 - tuple);
            }

            data = outStm.ToArray();
        } // outStm
        return data;
    }

    private static void Output32(Stream output, uint val, int nbytes)
    {
        output.WriteByte((byte)(val >> 24));
        // The nbytes argument counts bytes to drop from the low end. A value of 3 keeps 1 byte,
        // and 0 writes all 4 bytes, big-endian.
        if (nbytes == 3) { return; }
        output.WriteByte((byte)(val >> 16));
        if (nbytes == 2) { return; }
        output.WriteByte((byte)(val >> 8));
        if (nbytes == 1) { return; }
        output.WriteByte((byte)val);

    } /* Output32 */
}
