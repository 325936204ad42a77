using System.Security.Cryptography;

/// <summary>
/// A block transform with fixed input and output block sizes, shared by RetryingTransform,
/// RsaPkcs1Encryptor, PkcsDecryptor and ManagedRsaTransform.
/// </summary>
internal interface CipherBase
{
    int GetInputBlockSize();

    int GetOutputBlockSize();

    int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random);
}
