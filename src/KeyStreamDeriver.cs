/*
 * Derives key bytes in the PBKDF2 manner. Each output block is the HMAC, keyed by the password, of
 * the salt followed by a 4-byte big-endian block counter. Each further iteration HMACs the
 * previous result and XORs it into the block. The blocks are concatenated and cut to the requested
 * length. The password and salt are cloned, so later changes to the caller's arrays do not affect
 * the output. The counter restarts at 1 on every GetBytes call, so repeated calls return prefixes
 * of the same byte sequence.
 */
using System;
using System.Security.Cryptography;

internal sealed class KeyStreamDeriver : DeriveBytes
{
    private byte[] password;

    private byte[] salt;

    private int iterations;

    private readonly byte[] block;

    private readonly HmacComputer hmac = new HmacComputer();

    public KeyStreamDeriver(byte[] password, byte[] salt, int iterations)
    {
        if (password == null)
        {
            throw new ArgumentNullException(StringResources.GetString(1601134037));
        }
        if (salt == null)
        {
            throw new ArgumentNullException(StringResources.GetString(1601133602));
        }
        if (iterations < 1)
        {
            throw new ArgumentException(StringResources.GetString(1601133615));
        }
        this.password = (byte[])password.Clone();
        this.salt = (byte[])salt.Clone();
        this.iterations = iterations;
        // The working block has the size of one HMAC output and is reused for every iteration.
        this.block = new byte[this.hmac.GetHashSize()];
    }

    private void ComputeBlock(byte[] saltBytes, int iterationCount, byte[] counter, byte[] output, int offset)
    {
        if (saltBytes != null)
        {
            this.hmac.Update(saltBytes, 0, saltBytes.Length);
        }
        this.hmac.Update(counter, 0, counter.Length);
        this.hmac.Finish(this.block, 0);
        Buffer.BlockCopy(this.block, 0, output, offset, this.block.Length);
        // With 1 iteration this loop does not run, and the block is just the first HMAC.
        for (int i = 1; i < iterationCount; i++)
        {
            this.hmac.Update(this.block, 0, this.block.Length);
            this.hmac.Finish(this.block, 0);
            for (int j = 0; j < this.block.Length; j++)
            {
                // Each iteration's HMAC is XORed into the output block, so the result depends on
                // every iteration.
                output[offset + j] ^= this.block[j];
            }
        }
    }

    public override byte[] GetBytes(int cb)
    {
        int hashSize = this.hmac.GetHashSize();
        // The division rounds up. For example, 40 requested bytes with a 32-byte hash need 2
        // blocks, giving 64 bytes that are then cut to 40.
        int blockCount = (cb + hashSize - 1) / hashSize;
        byte[] counter = new byte[4];
        byte[] output = new byte[blockCount * hashSize];
        int offset = 0;
        this.hmac.SetKey(this.password);
        for (int i = 1; i <= blockCount; i++)
        {
            int index = 3;
            // This is a big-endian increment with carry. The first pass turns 00 00 00 00 into 00
            // 00 00 01, and 00 00 00 FF becomes 00 00 01 00.
            while (index >= 0 && ++counter[index] == 0)
            {
                index--;
            }
            this.ComputeBlock(this.salt, this.iterations, counter, output, offset);
            offset += hashSize;
        }
        // Output is copied only when the request is not a multiple of the hash size.
        if (cb < output.Length)
        {
            byte[] result = new byte[cb];
            Buffer.BlockCopy(output, 0, result, 0, cb);
            output = result;
        }
        return output;
    }

    public override void Reset()
    {
        throw new NotSupportedException();
    }
}
