using System.Security.Cryptography;

/// <summary>
/// Managed raw public-key block transform over BitCursor; RetryingTransform's managed cipher.
/// </summary>
internal sealed class ManagedRsaTransform : CipherBase
{
    private readonly BitCursor cursor = new BitCursor();

    public ManagedRsaTransform(bool encrypting, ChannelPair key)
    {
        this.cursor.Initialize(encrypting, key);
    }

    public int GetInputBlockSize()
    {
        return this.cursor.GetInputBlockSize();
    }

    public int GetOutputBlockSize()
    {
        return this.cursor.GetOutputBlockSize();
    }

    public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random)
    {
        // The whole input range becomes one block. The method returns whatever ClearAndWrite
        // reports for the write at outputOffset.
        BitBuffer block = this.cursor.CreateBuffer(input, inputOffset, inputCount);
        return this.cursor.ClearAndWrite(this.cursor.ProcessBlock(block), output, outputOffset);
    }
}
