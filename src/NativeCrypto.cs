using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;

/// <summary>
/// The Windows key storage calls (ncrypt.dll) that RsaPkcs1Encryptor uses.
/// </summary>
internal static class NativeCrypto
{
    /// <summary>Throws when a native call returns a failure status.</summary>
    public static void ThrowOnFailure(int status)
    {
        if (status != 0)
        {
            throw new CryptographicException(status);
        }
    }

    [DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
    public static extern int OpenStorageProvider(out NativeContext provider, string providerName, uint flags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
    public static extern int ImportKey(NativeContext provider, IntPtr importKey, string blobType, IntPtr parameterList, out NativeKeyHandle key, byte[] data, int dataLength, uint flags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
    public static extern int Encrypt(NativeKeyHandle key, byte[] input, int inputLength, IntPtr paddingInfo, byte[] output, int outputLength, out int resultLength, uint flags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
    private static extern int FreeObject(IntPtr handle);

    public sealed class NativeContext : SafeHandleZeroOrMinusOneIsInvalid
    {
        public NativeContext() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return FreeObject(this.handle) == 0;
        }
    }

    public sealed class NativeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public NativeKeyHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return FreeObject(this.handle) == 0;
        }
    }

    /// <summary>
    /// Header of a public-key blob: magic, bit length, exponent length, modulus length, then the
    /// two prime lengths (Prime1Length, Prime2Length), which stay zero for a public key.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeKeyHeader
    {
        public uint Magic;

        public int BitLength;

        public int PublicExponentLength;

        public int ModulusLength;

        public int Prime1Length;

        public int Prime2Length;
    }
}
