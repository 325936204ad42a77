/*
 * Strips PKCS #1 v1.5 encryption padding from blocks produced by a wrapped decrypting transform.
 * The transform writes each raw block into one reused buffer; DecryptCore checks the type byte and
 * the zero separator and copies the bytes after the separator out as the message. The instance
 * owns the transform and disposes it.
 */
using System;
using System.Security.Cryptography;

internal sealed class PkcsDecryptor : CipherBase, IDisposable
{
    private RetryingTransform transform;

    private byte[] buffer;

    private readonly int inputBlockSize;

    private readonly int maxMessageLength;

    public PkcsDecryptor(RetryingTransform transform)
    {
        if (transform == null)
        {
            throw new ArgumentNullException();
        }
        if (transform.IsEncrypting())
        {
            throw new NotSupportedException();
        }
        this.transform = transform;
        // Sized to the transform's output block and reused on every call, so one instance must not
        // decrypt on two threads at once.
        this.buffer = new byte[transform.GetOutputBlockSize()];
        this.inputBlockSize = this.ComputeInputBlockSize();
        this.maxMessageLength = this.ComputeMaxMessageLength();
    }

    private int ComputeInputBlockSize()
    {
        return this.transform.GetInputBlockSize();
    }

    private int ComputeMaxMessageLength()
    {
        // Ten bytes are reserved: the type byte, at least eight padding bytes and the zero
        // separator; a 127-byte block allows at most 117 message bytes.
        return this.transform.GetOutputBlockSize() - 10;
    }

    public int GetInputBlockSize()
    {
        return this.inputBlockSize;
    }

    /// <summary>
    /// Reports the maximum message length, not the transform's raw block size.
    /// </summary>
    public int GetOutputBlockSize()
    {
        return this.maxMessageLength;
    }

    public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random)
    {
        return this.DecryptCore(input, inputOffset, inputCount, output, outputOffset, random);
    }

    private int DecryptCore(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random)
    {
        bool invalid = false;
        int blockLength = this.transform.GetOutputBlockSize();
        byte[] block = this.buffer;
        this.transform.TransformBlock(input, inputOffset, inputCount, block, 0, random);
        byte blockType = block[0];
        if (blockType != 2)
        {
            invalid = true;
        }
        // The search starts after the type byte; -1 means no zero byte, which makes start 0 and
        // fails the check below.
        int separator = PkcsDecryptor.FindSeparator(blockType, block, 0, blockLength);
        int start = separator + 1;
        // A start below 10 means fewer than eight padding bytes; the non-short-circuit | evaluates
        // both conditions. With blockLength 127 and the separator at 20, start is 21 and 106 bytes
        // are copied.
        if (invalid | start < 10)
        {
            throw new InvalidOperationException(StringResources.GetString(1601134018));
        }
        int count = blockLength - start;
        Buffer.BlockCopy(block, start, output, outputOffset, count);
        return count;
    }

    private static int FindSeparator(byte blockType, byte[] block, int offset, int length)
    {
        for (int i = offset + 1; i != offset + length; i++)
        {
            if (block[i] == 0)
            {
                return i;
            }
        }
        return -1;
    }

    public void Dispose()
    {
        // Clearing the field makes a second Dispose a no-op.
        if (this.transform != null)
        {
            this.transform.Dispose();
            this.transform = null;
        }
    }
}
