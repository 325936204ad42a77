using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

internal sealed partial class RsaPkcs1Encryptor : CipherBase, IDisposable
{
    protected NativeCrypto.NativeContext Context;

    protected NativeCrypto.NativeKeyHandle KeyHandle;

    protected int KeyByteLength;

    private int inputBlockSize;

    private int outputBlockSize;

    private byte[] inputBuffer;

    private byte[] outputBuffer;

    private bool buffersAllocated;

    protected RsaPkcs1Encryptor(bool a, ChannelPair b)
    {
        if (b == null)
        {
            throw new ArgumentNullException(StringResources.GetString(1601133984));
        }
        // The first element's bit length sizes every block below, so this must run before any
        // native call.
        int bitLength = b.GetFirst().xi();
        // Rounds bits up to whole bytes, for example 1024 bits gives 128 and 1025 bits gives 129.
        this.KeyByteLength = ToByteLength(bitLength);
        this.SetInputBlockSize(ComputeInputBlockSize(bitLength, a));
        this.SetOutputBlockSize(ComputeOutputBlockSize(bitLength, a));
        // Each native result is passed through NativeCrypto.a, so a failure surfaces as an
        // exception from the constructor.
        NativeCrypto.a(NativeCrypto.a(out this.Context, StringResources.GetString(1601134007), 0u));
        // The key is imported only after the context exists; a failure here releases the context
        // before Create catches it.
        try
        {
            string keyType;
            byte[] keyBlob = this.GetKeyBlob(b, out keyType);
            NativeCrypto.a(NativeCrypto.a(this.Context, IntPtr.Zero, keyType, IntPtr.Zero, out this.KeyHandle, keyBlob, keyBlob.Length, 64u));
        }
        catch
        {
            this.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Shared by every instance: after one failure Create returns null for the rest of the process.
    /// </summary>
    private static bool nativeAvailable = true;

    public static RsaPkcs1Encryptor Create(bool a, ChannelPair b)
    {
        if (!nativeAvailable)
        {
            return null;
        }
        // A non-interactive session disables native use permanently without trying a constructor.
        if (!PlatformChecks.IsInteractiveSession())
        {
            nativeAvailable = false;
            return null;
        }
        RsaPkcs1Encryptor result = null;
        // If the constructor throws, result is still null, so the Dispose branch only runs if the
        // assignment has completed.
        try
        {
            result = new RsaPkcs1Encryptor(a, b);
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

    private void SetInputBlockSize(int a)
    {
        this.inputBlockSize = a;
    }

    public int GetOutputBlockSize()
    {
        return this.outputBlockSize;
    }

    private void SetOutputBlockSize(int a)
    {
        this.outputBlockSize = a;
    }

    /// <summary>
    /// When encrypting, the input must be strictly shorter than the modulus: 1024 bits gives 127
    /// input bytes and 128 output bytes. Decrypting swaps the two sizes.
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

    private static int ToByteLength(int bitLength)
    {
        return (bitLength + 7) / 8;
    }

    /// <summary>
    /// Both buffers are allocated once, at key size, and reused by every call, so an instance must
    /// not encrypt from two threads at once.
    /// </summary>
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
        // Input is right-aligned in a key-sized block with leading zeros; inputCount above
        // KeyByteLength makes padding negative and BlockCopy throws.
        int padding = padded.Length - inputCount;
        if (padding > 0)
        {
            Array.Clear(padded, 0, padding);
        }
        Buffer.BlockCopy(input, inputOffset, padded, padding, inputCount);
        int written;
        NativeCrypto.a(NativeCrypto.a(this.KeyHandle, padded, padded.Length, IntPtr.Zero, this.outputBuffer, this.KeyByteLength, out written, 1));
        int count = this.GetOutputBlockSize();
        // Only the last output-block-size bytes of what the native call wrote are copied out, for
        // example 128 of 128.
        int start = written - count;
        Buffer.BlockCopy(this.outputBuffer, start, output, outputOffset, count);
        return count;
    }

    protected byte[] GetKeyBlob(ChannelPair a, out string keyType)
    {
        keyType = StringResources.GetString(1601134049);
        ChannelPair pair = a;
        return RsaPkcs1Encryptor.BuildKeyBlob(pair);
    }

    protected static byte[] BuildKeyBlob(ChannelPair a)
    {
        int headerSize = Marshal.SizeOf(typeof(NativeCrypto.NativeKeyHeader));
        // The blob is the header followed by the second element's bytes and then the first's, in
        // the same order the offsets advance below.
        byte[] blob = new byte[headerSize + a.GetSecond().d() + a.GetFirst().d()];
        NativeCrypto.NativeKeyHeader header = default(NativeCrypto.NativeKeyHeader);
        int magic = 826364754;
        int bitLength = a.GetFirst().xi();
        header.g = (uint)magic;
        header.h = bitLength;
        header.i = a.GetSecond().d();
        header.j = a.GetFirst().d();
        RsaPkcs1Encryptor.a(header, blob, 0);
        int offset = headerSize;
        offset += a.GetSecond().a(blob, offset);
        offset += a.GetFirst().a(blob, offset);
        return blob;
    }

    private static void a(NativeCrypto.NativeKeyHeader header, byte[] buffer, int offset)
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
    /// Calling this twice is harmless because each handle is cleared after disposal.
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
