/*
 * Gives access to JBIG2 encoding and decoding and to releasing native handles. Each method packs
 * the instance followed by its arguments into an object array, passes that array and a resource
 * stream to a runner obtained from ResourceLoader, and casts the object that comes back. The
 * static constructor runs one initialization call through the same runner before any member of the
 * type is used. The nested delegate types describe cdecl native function signatures, whose
 * instances are held in static fields.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

internal sealed class NativeBridge
{
    private static readonly byte[] payload;

    private static readonly DebugSettings settings;

    static NativeBridge()
    {
        ScriptRunner runner = ResourceLoader.Wd();
        Stream stream = ResourceLoader.Xd();
        // This runs once per type, before the first static or instance member is used.
        runner.a(stream, "US=IBU8Fc_", null);
    }

    /// <summary>
    /// On .NET Framework this attribute lets corrupted-state exceptions raised inside native code
    /// reach this method's handlers.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
    internal bool EncodeJbig2File(byte[] data, int width, int height, string fileName)
    {
        // The runner reads the arguments by position, so this order, with the instance in slot 0,
        // must be kept.
        object[] array = new object[5];
        array[0] = this;
        array[1] = data;
        array[2] = width;
        array[3] = height;
        array[4] = fileName;
        return (bool)ResourceLoader.Wd().acf(ResourceLoader.Xd(), "", array);
    }

    [HandleProcessCorruptedStateExceptions]
    [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
    internal JBIG2Image DecodeJbig2(byte[] input, byte[] output, out IntPtr handle)
    {
        object[] array = new object[4];
        array[0] = this;
        array[1] = input;
        array[2] = output;
        // Slot 3 starts at IntPtr.Zero and receives the native handle produced by the decode.
        array[3] = IntPtr.Zero;
        ScriptRunner runner = ResourceLoader.Wd();
        Stream stream = ResourceLoader.Xd();
        try
        {
            return (JBIG2Image)runner.acf(stream, "US=H7X/;_h", array);
        }
        finally
        {
            // The handle is copied out in finally, so the caller gets it even when decoding throws
            // and can still pass it to FreeHandle.
            handle = (IntPtr)array[3];
        }
    }

    [HandleProcessCorruptedStateExceptions]
    [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
    internal void FreeHandle(IntPtr handle)
    {
        object[] array = new object[2];
        array[0] = this;
        array[1] = handle;
        ScriptRunner runner = ResourceLoader.Wd();
        Stream stream = ResourceLoader.Xd();
        runner.a(stream, "US=G_[&0[q", array);
    }

    private static byte[] LoadBytes(string first, string second)
    {
        object[] array = new object[2];
        array[0] = first;
        array[1] = second;
        return (byte[])ResourceLoader.Wd().acf(ResourceLoader.Xd(), "", array);
    }
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void FreeHandler(IntPtr handle);
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr InitHandler(byte[] first, int firstLength, byte[] second, int secondLength);
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr ProcessHandler(byte[] data, int offset, int count, out int size, int xResolution = 96, int yResolution = 96, bool invert = false);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr HandleProvider();

    private static readonly HandleProvider handleProvider;

    private static readonly ProcessHandler processHandler;

    private static readonly InitHandler initHandler;

    private static readonly FreeHandler freeHandler;

    public static readonly NativeBridge Instance;
}
