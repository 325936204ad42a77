/*
 * An RSA-sized block transform that creates its underlying cipher lazily and keeps it in a holder
 * together with a faulted flag. If a call fails while the holder is marked faulted, the holder is
 * swapped for a new managed cipher and the call is retried once. Block sizes come from the modulus
 * bit length. A lock guards both initialization and swapping, so concurrent callers see only one
 * replacement.
 */
using System;
using System.Security.Cryptography;

internal sealed class RetryingTransform : CipherBase, IDisposable
{
    private readonly ChannelPair channels;

    private readonly bool encrypting;

    private readonly bool preferBlockCipher;

    private readonly int inputBlockSize;

    private readonly int outputBlockSize;

    private RetryingTransform.CipherHolder holder;

    private bool initialized;

    private readonly object syncRoot = new object();

    public RetryingTransform(bool encrypting, ChannelPair channels, bool preferBlockCipher = false)
    {
        this.encrypting = encrypting;
        this.channels = channels;
        this.preferBlockCipher = preferBlockCipher;
        this.preferBlockCipher = true;
        int bitLength = channels.GetModulus().GetBitLength();
        // The modulus bit length sets both block sizes, which are fixed for the object's lifetime.
        this.inputBlockSize = RetryingTransform.ComputeInputBlockSize(bitLength, encrypting);
        this.outputBlockSize = RetryingTransform.ComputeOutputBlockSize(bitLength, encrypting);
    }

    public bool IsEncrypting()
    {
        return this.encrypting;
    }

    public int GetInputBlockSize()
    {
        return this.inputBlockSize;
    }

    public int GetOutputBlockSize()
    {
        return this.outputBlockSize;
    }

    private static int ComputeInputBlockSize(int bitLength, bool encrypting)
    {
        if (encrypting)
        {
            // When encrypting, input blocks are at least one bit shorter than the modulus so they
            // stay below it, and output blocks hold the full modulus. A 2048-bit key gives 255
            // bytes in and 256 bytes out, and decrypting swaps these.
            return (bitLength - 1) / 8;
        }
        return (bitLength + 7) / 8;
    }

    private static int ComputeOutputBlockSize(int bitLength, bool encrypting)
    {
        if (encrypting)
        {
            return (bitLength + 7) / 8;
        }
        return (bitLength - 1) / 8;
    }

    public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random)
    {
        this.EnsureInitialized();
        // The holder is read into a local, so the faulted check in the filter refers to the holder
        // that actually threw.
        RetryingTransform.CipherHolder current = this.holder;
        int result;
        try
        {
            result = current.cipher.TransformBlock(input, inputOffset, inputCount, output, outputOffset, random);
        }
        catch when (current.faulted)
        {
            this.ResetCipher();
            current = this.holder;
            result = current.cipher.TransformBlock(input, inputOffset, inputCount, output, outputOffset, random);
        }
        return result;
    }

    private void ResetCipher()
    {
        lock (this.syncRoot)
        {
            RetryingTransform.CipherHolder current = this.holder;
            // Another thread may already have replaced the holder. The new holder is not faulted,
            // so it is left in place.
            if (!current.faulted)
            {
                return;
            }
            try
            {
                // Errors while disposing the old cipher are swallowed, so a replacement is always
                // attempted.
                IDisposable disposable;
                if ((disposable = (current.cipher as IDisposable)) != null)
                {
                    disposable.Dispose();
                }
            }
            catch
            {
            }
            CipherBase cipher = this.CreateBlockCipher(this.encrypting, this.channels);
            if (cipher == null)
            {
                throw new InvalidOperationException();
            }
            this.holder = new RetryingTransform.CipherHolder
            {
                faulted = false,
                cipher = cipher
            };
        }
    }

    private void EnsureInitialized()
    {
        // This fast path skips the lock once initialization is done. Inside the lock the flag is
        // checked again, so only one thread builds the holder.
        if (this.initialized)
        {
            return;
        }
        lock (this.syncRoot)
        {
            if (!this.initialized)
            {
                if (this.preferBlockCipher)
                {
                    CipherBase cipher = this.CreateBlockCipher(this.encrypting, this.channels);
                    if (cipher == null)
                    {
                        throw new InvalidOperationException();
                    }
                    this.holder = new RetryingTransform.CipherHolder
                    {
                        faulted = false,
                        cipher = cipher
                    };
                }
                else
                {
                    CipherBase fallback;
                    // A fallback cipher is stored marked as faulted, so its first failure replaces
                    // it with a managed cipher.
                    if ((fallback = this.CreateFallbackCipher(this.encrypting, this.channels)) != null)
                    {
                        this.holder = new RetryingTransform.CipherHolder
                        {
                            faulted = true,
                            cipher = fallback
                        };
                    }
                    else
                    {
                        CipherBase cipher = this.CreateBlockCipher(this.encrypting, this.channels);
                        if (cipher == null)
                        {
                            throw new InvalidOperationException();
                        }
                        this.holder = new RetryingTransform.CipherHolder
                        {
                            faulted = false,
                            cipher = cipher
                        };
                    }
                }
                // The flag is set only after a holder has been stored. If creating the cipher
                // throws, a later call tries again.
                this.initialized = true;
            }
        }
    }

    protected CipherBase CreateBlockCipher(bool encrypting, ChannelPair channels)
    {
        return new ManagedRsaTransform(encrypting, channels);
    }

    protected CipherBase CreateFallbackCipher(bool encrypting, ChannelPair channels)
    {
        return RsaPkcs1Encryptor.Create(encrypting, channels);
    }

    public void Dispose()
    {
        // The reference is cleared only when the cipher is disposable and has been disposed.
        IDisposable disposable = this.holder?.cipher as IDisposable;
        if (disposable == null)
        {
            return;
        }
        disposable.Dispose();
        this.holder = null;
    }
    private sealed class CipherHolder
    {
        /// <summary>
        /// When true, the next failure of this cipher causes it to be replaced, and the call is
        /// retried once.
        /// </summary>
        public bool faulted;

        public CipherBase cipher;
    }
}
