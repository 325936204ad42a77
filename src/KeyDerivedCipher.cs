/*
 * Builds five cipher stages from one derived key stream and passes data through them with
 * alternating directions. Encryption runs stages 0 to 4 as encrypt, decrypt, encrypt, decrypt,
 * encrypt. Decryption runs stages 4 down to 0 as decrypt, encrypt, decrypt, encrypt, decrypt, so
 * each step undoes its forward counterpart. The class also supplies subclasses with little-endian
 * integer helpers and the padded-length rule that their record formats depend on.
 */
using System.Security.Cryptography;

internal abstract class KeyDerivedCipher
{
    private readonly SymmetricAlgorithm[] ciphers;

    public KeyDerivedCipher(byte[] password, byte[] salt)
    {
        // Every key and IV is drawn in turn from this single stream, so stage i's key follows
        // stage i-1's IV. Changing the stage count, the draw order or the sizes changes every key
        // after that point.
        FallbackDeriveBytes deriveBytes = new FallbackDeriveBytes(password, salt, 1);
        SymmetricAlgorithm[] algorithms = new SymmetricAlgorithm[5];
        for (int i = 0; i < 5; i++)
        {
            CompositeSymmetricAlgorithm cipher = new CompositeSymmetricAlgorithm(new SymmetricAlgorithm[]
            {
                        new BlockCipher()
            });
            // KeySize and BlockSize are in bits, so dividing by 8 gives the number of bytes to
            // draw.
            cipher.Key = deriveBytes.GetBytes(cipher.KeySize / 8);
            cipher.IV = deriveBytes.GetBytes(cipher.BlockSize / 8);
            algorithms[i] = cipher;
        }
        this.ciphers = algorithms;
    }

    protected static int RoundUpToFour(int value)
    {
        // Rounds up to the next multiple of four: 5 gives 8, 8 stays 8, and 0 stays 0.
        return (value + 3) / 4 * 4;
    }

    public static int PaddedLength(int length)
    {
        // Adds room for the 4-byte length prefix before rounding, so a 5-byte payload needs a
        // 12-byte record.
        return KeyDerivedCipher.RoundUpToFour(length + 4);
    }

    protected static byte[] LongToBytes(long value)
    {
        byte[] array = new byte[8];
        KeyDerivedCipher.WriteInt64(value, array, 0);
        return array;
    }

    protected static void WriteInt64(long value, byte[] buffer, int offset)
    {
        // The value is written least significant byte first, which is little-endian order.
        buffer[offset] = (byte)value;
        buffer[offset + 1] = (byte)(value >> 8);
        buffer[offset + 2] = (byte)(value >> 16);
        buffer[offset + 3] = (byte)(value >> 24);
        buffer[offset + 4] = (byte)(value >> 32);
        buffer[offset + 5] = (byte)(value >> 40);
        buffer[offset + 6] = (byte)(value >> 48);
        buffer[offset + 7] = (byte)(value >> 56);
    }

    protected static int ReadInt32(byte[] buffer, int offset)
    {
        // This is little-endian. The top byte is shifted into bit 31, so a top byte of 0x80 or
        // more gives a negative int, and callers reject negative values as invalid lengths.
        return buffer[offset] | buffer[offset + 1] << 8 | buffer[offset + 2] << 16 | buffer[offset + 3] << 24;
    }

    protected static void WriteInt32(int value, byte[] buffer, int offset)
    {
        buffer[offset] = (byte)value;
        buffer[offset + 1] = (byte)(value >> 8);
        buffer[offset + 2] = (byte)(value >> 16);
        buffer[offset + 3] = (byte)(value >> 24);
    }

    protected byte[] Transform(byte[] data, bool encrypt)
    {
            if (encrypt)
            {
                // In the forward pass encrypt starts true and flips after each stage, so
                // even-numbered stages encrypt and odd-numbered stages decrypt.
                for (int i = 0; i < this.ciphers.Length; i++)
                {
                    SymmetricAlgorithm symmetricAlgorithm = this.ciphers[i];
                    if (encrypt)
                    {
                        ICryptoTransform cryptoTransform = symmetricAlgorithm.CreateEncryptor();
                        try
                        {
                            data = cryptoTransform.TransformFinalBlock(data, 0, data.Length);
                        }
                        finally
                        {
                            if (cryptoTransform != null)
                            {
                                // Each transform is disposed whether or not TransformFinalBlock
                                // throws.
                                cryptoTransform.Dispose();
                            }
                        }
                    }
                    else
                    {
                        ICryptoTransform decryptTransform = symmetricAlgorithm.CreateDecryptor();
                        try
                        {
                            data = decryptTransform.TransformFinalBlock(data, 0, data.Length);
                        }
                        finally
                        {
                            if (decryptTransform != null)
                            {
                                decryptTransform.Dispose();
                            }
                        }
                    }
                    // The direction flips after every stage, which produces the alternating
                    // pattern.
                    encrypt = !encrypt;
                }
            }
            else
            {
                // The index starts at 4, the last of the five stages built in the constructor. In
                // this reverse pass encrypt starts false, so stage 4 is decrypted first, which
                // undoes its forward encryption.
                for (int j = 4; j >= 0; j--)
                {
                    SymmetricAlgorithm reverseAlgorithm = this.ciphers[j];
                    if (encrypt)
                    {
                        ICryptoTransform reverseEncryptor = reverseAlgorithm.CreateEncryptor();
                        try
                        {
                            data = reverseEncryptor.TransformFinalBlock(data, 0, data.Length);
                        }
                        finally
                        {
                            if (reverseEncryptor != null)
                            {
                                reverseEncryptor.Dispose();
                            }
                        }
                    }
                    else
                    {
                        ICryptoTransform reverseDecryptor = reverseAlgorithm.CreateDecryptor();
                        try
                        {
                            data = reverseDecryptor.TransformFinalBlock(data, 0, data.Length);
                        }
                        finally
                        {
                            if (reverseDecryptor != null)
                            {
                                reverseDecryptor.Dispose();
                            }
                        }
                    }
                    // Flipping here mirrors the forward pass, so the odd stages, which decrypted
                    // on the way in, now encrypt.
                    encrypt = !encrypt;
                }
            }
            return data;
        }
}
