/*
 * Runs RSA block operations through a native key storage provider reached via NativeCrypto. Create
 * is the entry point and returns null once the native path is ruled out: the session is not
 * interactive or an earlier construction threw. The constructor sizes the blocks from the modulus,
 * opens the provider and imports a key blob built from the exponent and modulus. TransformBlock
 * then left-pads each input to the key length, calls the native Encrypt and copies out the
 * trailing bytes of the result.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

internal sealed partial class RsaPkcs1Encryptor : CipherBase, IDisposable
{
    /// <summary>
    /// Context and KeyHandle are owned by this instance and released in Dispose.
    /// </summary>
    protected NativeCrypto.NativeContext Context;

    protected NativeCrypto.NativeKeyHandle KeyHandle;

    /// <summary>
    /// Modulus length in bytes, rounded up; it sizes both work buffers and the length passed to the
    /// native call.
    /// </summary>
    protected int KeyByteLength;

    private int inputBlockSize;

    private int outputBlockSize;

    private byte[] inputBuffer;

    private byte[] outputBuffer;

    /// <summary>
    /// Buffers are made on the first TransformBlock and reused afterward, so one instance must not
    /// transform on two threads at once.
    /// </summary>
    private bool buffersAllocated;

    protected RsaPkcs1Encryptor(bool encrypting, ChannelPair key)
    {
        if (key == null)
        {
            throw new ArgumentNullException(StringResources.GetString(1601133984));
        }
        // The modulus's bit length sizes every block below, so this must run before any
        // native call.
        int bitLength = key.GetModulus().GetBitLength();
        this.KeyByteLength = ToByteLength(bitLength);
        this.SetInputBlockSize(ComputeInputBlockSize(bitLength, encrypting));
        this.SetOutputBlockSize(ComputeOutputBlockSize(bitLength, encrypting));
        // Each native result is passed through NativeCrypto.ThrowOnFailure, so a failure surfaces as an
        // exception from the constructor.
        NativeCrypto.ThrowOnFailure(NativeCrypto.OpenStorageProvider(out this.Context, StringResources.GetString(1601134007), 0u));
        // The key is imported only after the context exists; a failure here releases the context
        // before Create catches it.
        try
        {
            string keyType;
            byte[] keyBlob = this.GetKeyBlob(key, out keyType);
            NativeCrypto.ThrowOnFailure(NativeCrypto.ImportKey(this.Context, IntPtr.Zero, keyType, IntPtr.Zero, out this.KeyHandle, keyBlob, keyBlob.Length, 64u));
        }
        catch
        {
            this.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Create sets this to false after a non-interactive check or a failed construction, and
    /// returns null whenever it is false.
    /// </summary>
    private static bool nativeAvailable = true;

    /// <summary>
    /// Returns a ready instance, or null when the native provider can't be used, so callers must
    /// check for null.
    /// </summary>
    public static RsaPkcs1Encryptor Create(bool encrypting, ChannelPair key)
    {
        if (!nativeAvailable)
        {
            return null;
        }
        if (!PlatformChecks.IsInteractiveSession())
        {
            nativeAvailable = false;
            return null;
        }
        RsaPkcs1Encryptor result = null;
        try
        {
            // A constructor failure is swallowed here: Create returns null and turns the native
            // path off.
            result = new RsaPkcs1Encryptor(encrypting, key);
        }
        catch
        {
            if (result != null)
            {
                result.Dispose();
            }
            nativeAvailable = false;
            result = null;
        }
        return result;
    }

    public int GetInputBlockSize()
    {
        return this.inputBlockSize;
    }

    private void SetInputBlockSize(int value)
    {
        this.inputBlockSize = value;
    }

    public int GetOutputBlockSize()
    {
        return this.outputBlockSize;
    }

    private void SetOutputBlockSize(int value)
    {
        this.outputBlockSize = value;
    }

    /// <summary>
    /// Encrypting, the input is one byte shorter than the modulus byte length, so its value stays
    /// below the modulus, and the output is the full length; decrypting swaps them. For 2048 bits,
    /// encrypting gives input 255 and output 256; decrypting gives input 256 and output 255.
    /// </summary>
    private static int ComputeInputBlockSize(int bitLength, bool encrypting)
    {
        if (encrypting)
        {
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

    /// <summary>
    /// Rounds up: 2047 bits need 256 bytes.
    /// </summary>
    private static int ToByteLength(int bitLength)
    {
        return (bitLength + 7) / 8;
    }

    private void EnsureBuffers()
    {
        if (!this.buffersAllocated)
        {
            this.inputBuffer = new byte[this.KeyByteLength];
            this.outputBuffer = new byte[this.KeyByteLength];
            this.buffersAllocated = true;
        }
    }

    public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random)
    {
        this.EnsureBuffers();
        byte[] padded = this.inputBuffer;
        // Short inputs are right-aligned after zeroed leading bytes, and the clear matters because
        // the buffer keeps the previous call's bytes. For a 256-byte key and 255 input bytes, byte
        // 0 is cleared and the input fills 1 to 255. An input longer than the key makes padding
        // negative, and the copy throws.
        int padding = padded.Length - inputCount;
        if (padding > 0)
        {
            Array.Clear(padded, 0, padding);
        }
        Buffer.BlockCopy(input, inputOffset, padded, padding, inputCount);
        int written;
        NativeCrypto.ThrowOnFailure(NativeCrypto.Encrypt(this.KeyHandle, padded, padded.Length, IntPtr.Zero, this.outputBuffer, this.KeyByteLength, out written, 1));
        int count = this.GetOutputBlockSize();
        // Keeps the last GetOutputBlockSize bytes the native call wrote; if it wrote 256 and the
        // output size is 255, the first byte is dropped.
        int start = written - count;
        Buffer.BlockCopy(this.outputBuffer, start, output, outputOffset, count);
        return count;
    }

    protected byte[] GetKeyBlob(ChannelPair key, out string keyType)
    {
        keyType = StringResources.GetString(1601134049);
        return RsaPkcs1Encryptor.BuildKeyBlob(key);
    }

    protected static byte[] BuildKeyBlob(ChannelPair key)
    {
        // The header size comes from the marshaled layout of the native struct, so the exponent
        // starts right after it.
        int headerSize = Marshal.SizeOf(typeof(NativeCrypto.NativeKeyHeader));
        // The blob is the header followed by the exponent's bytes and then the modulus's, in the
        // same order the offsets advance below.
        byte[] blob = new byte[headerSize + key.GetExponent().GetByteLength() + key.GetModulus().GetByteLength()];
        NativeCrypto.NativeKeyHeader header = default(NativeCrypto.NativeKeyHeader);
        int magic = 826364754;
        int bitLength = key.GetModulus().GetBitLength();
        header.Magic = (uint)magic;
        header.BitLength = bitLength;
        header.PublicExponentLength = key.GetExponent().GetByteLength();
        header.ModulusLength = key.GetModulus().GetByteLength();
        RsaPkcs1Encryptor.WriteHeader(header, blob, 0);
        int offset = headerSize;
        offset += key.GetExponent().WriteMagnitude(blob, offset);
        offset += key.GetModulus().WriteMagnitude(blob, offset);
        return blob;
    }

    /// <summary>
    /// Pins the array so Marshal.StructureToPtr can write the struct's marshaled bytes at the
    /// offset; the pin is freed even if the write throws, and fDeleteOld is false because the
    /// target bytes hold no earlier struct.
    /// </summary>
    private static void WriteHeader(NativeCrypto.NativeKeyHeader header, byte[] buffer, int offset)
    {
        GCHandle pinned = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        try
        {
            Marshal.StructureToPtr(header, pinned.AddrOfPinnedObject() + offset, false);
        }
        finally
        {
            pinned.Free();
        }
    }

    /// <summary>
    /// Releases the context and the key handle once each; nulling the fields makes repeat calls
    /// no-ops.
    /// </summary>
    public void Dispose()
    {
        if (this.Context != null)
        {
            this.Context.Dispose();
            this.Context = null;
        }
        if (this.KeyHandle != null)
        {
            this.KeyHandle.Dispose();
            this.KeyHandle = null;
        }
    }
}
