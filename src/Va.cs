using System.Security.Cryptography;

/// <summary>
/// Managed raw public-key block transform over BitCursor; RetryingTransform's block cipher.
/// </summary>
internal sealed class Va : CipherBase
{
    private readonly BitCursor cursor = new BitCursor();

    public Va(bool encrypting, ChannelPair channels)
    {
        this.cursor.Initialize(encrypting, channels);
    }

    public int GetInputBlockSize()
    {
        return this.cursor.GetFirstOffset();
    }

    public int GetOutputBlockSize()
    {
        return this.cursor.GetSecondOffset();
    }

    public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random)
    {
        BitBuffer block = this.cursor.CreateBuffer(input, inputOffset, inputCount);
        return this.cursor.ClearAndWrite(this.cursor.Merge(block), output, outputOffset);
    }
}
