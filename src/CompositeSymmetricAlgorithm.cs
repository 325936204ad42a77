using System;
using System.Security.Cryptography;

/// <summary>
/// A symmetric algorithm built over a list of algorithms (KeyDerivedCipher gives it one
/// BlockCipher). How it combines them is not part of this source.
/// </summary>
internal sealed class CompositeSymmetricAlgorithm : SymmetricAlgorithm
{
    private readonly SymmetricAlgorithm[] algorithms;

    public CompositeSymmetricAlgorithm(SymmetricAlgorithm[] algorithms)
    {
        this.algorithms = algorithms;
    }

    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
    {
        throw new NotSupportedException("CompositeSymmetricAlgorithm: the combined transform is not part of this source.");
    }

    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
    {
        throw new NotSupportedException("CompositeSymmetricAlgorithm: the combined transform is not part of this source.");
    }

    public override void GenerateKey()
    {
        throw new NotSupportedException("CompositeSymmetricAlgorithm: key generation is not part of this source.");
    }

    public override void GenerateIV()
    {
        throw new NotSupportedException("CompositeSymmetricAlgorithm: IV generation is not part of this source.");
    }
}
