using System;

/// <summary>
/// HMAC over Sha1Hasher: SetKey, then Update and Finish for each message.
/// </summary>
internal sealed class HmacComputer
{
    private readonly Sha1Hasher digest = new Sha1Hasher();

    private Sha1Hasher innerState;

    private Sha1Hasher outerState;

    public int GetHashSize()
    {
        return this.digest.GetDigestLength();
    }

    public void SetKey(byte[] key)
    {
        int blockSize = this.digest.GetBlockSize();
        byte[] innerPad = new byte[blockSize];
        // A key longer than one block is hashed first. A shorter key is zero-padded, because the
        // pad starts as a freshly zeroed array.
        if (key.Length > blockSize)
        {
            this.digest.WriteBytes(key, 0, key.Length);
            this.digest.CopyDigestTo(innerPad, 0);
        }
        else
        {
            Buffer.BlockCopy(key, 0, innerPad, 0, key.Length);
        }
        byte[] outerPad = new byte[blockSize];
        for (int i = 0; i < blockSize; i++)
        {
            outerPad[i] = (byte)(innerPad[i] ^ 0x5C);
            innerPad[i] ^= 0x36;
        }
        // outerState holds the keyed outer prefix and is only ever cloned, so every Finish can
        // reuse it.
        this.outerState = new Sha1Hasher();
        this.outerState.WriteBytes(outerPad, 0, blockSize);
        // Reset clears any long-key hashing so the inner state starts with the inner pad alone.
        this.digest.Reset();
        this.digest.WriteBytes(innerPad, 0, blockSize);
        this.innerState = this.digest.Clone();
    }

    public void Update(byte[] input, int offset, int length)
    {
        this.digest.WriteBytes(input, offset, length);
    }

    /// <summary>Writes the code at offset and starts the next message with the same key.</summary>
    public void Finish(byte[] output, int offset)
    {
        // SetKey must run before this, because outerState and innerState stay null until it does.
        byte[] inner = new byte[this.GetHashSize()];
        this.digest.CopyDigestTo(inner, 0);
        Sha1Hasher outer = this.outerState.Clone();
        outer.WriteBytes(inner, 0, inner.Length);
        outer.CopyDigestTo(output, offset);
        this.digest.CopyFrom(this.innerState);
    }
}
