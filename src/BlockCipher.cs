using System;
using System.Security.Cryptography;

/// <summary>
/// The block cipher KeyDerivedCipher chains. Nothing in this source names it or holds its
/// algorithm, so creating one throws.
/// </summary>
internal sealed class BlockCipher : SymmetricAlgorithm
{
    public BlockCipher()
    {
        throw new NotSupportedException("BlockCipher: the cipher algorithm is not part of this source.");
    }

    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
    {
        throw new NotSupportedException("BlockCipher: the cipher algorithm is not part of this source.");
    }

    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
    {
        throw new NotSupportedException("BlockCipher: the cipher algorithm is not part of this source.");
    }

    public override void GenerateKey()
    {
        throw new NotSupportedException("BlockCipher: the cipher algorithm is not part of this source.");
    }

    public override void GenerateIV()
    {
        throw new NotSupportedException("BlockCipher: the cipher algorithm is not part of this source.");
    }
}
