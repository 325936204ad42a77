/*
 * Exposes three native entry points through the single Instance: a version string, a Binarize call
 * on an image pointer and a ConvertToGrayscale call taking two strings. The static constructor
 * reads a library embedded as a manifest resource, picked by process bitness. It then passes the
 * bytes to DebugSettings.Load and binds the exports by name to the Cdecl delegates declared here.
 * The instance methods only forward to those static delegates.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

internal sealed class NativeInterop
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public delegate IntPtr NativePointerDelegate(IntPtr image, int width, int height, int stride, int integration, float alpha, int reverse, int autoBinary, int codeType);

    public static readonly NativeInterop Instance = new NativeInterop();

    private static readonly byte[] libraryBytes;

    private static readonly DebugSettings library;

    private static readonly NativeStringDelegate getVersion;

    private static readonly NativePointerDelegate binarize;

    private static readonly GrayscaleConvertDelegate convertToGrayscale;

    /// <summary>
    /// Runs once before the type is first used; if loading or binding throws, every later use of
    /// NativeInterop throws TypeInitializationException.
    /// </summary>
    static NativeInterop()
    {
        // IntPtr.Size is 4 in a 32-bit process, so the library build matching the process is taken
        // from the same folder.
        if (IntPtr.Size == 4)
        {
            libraryBytes = LoadResource(StringResources.GetString(1601129402), StringResources.GetString(1601129351));
        }
        else
        {
            libraryBytes = LoadResource(StringResources.GetString(1601129402), StringResources.GetString(1601129372));
        }
        library = DebugSettings.Load(libraryBytes);
        getVersion = library.GetExport<NativeStringDelegate>(StringResources.GetString(1601129461));
        binarize = library.GetExport<NativePointerDelegate>(StringResources.GetString(1601129418));
        convertToGrayscale = library.GetExport<GrayscaleConvertDelegate>(StringResources.GetString(1601128998));
    }

    internal string GetVersionString()
    {
        string version = string.Empty;
        // A null pointer yields an empty string rather than null; otherwise the bytes are read as
        // an ANSI string up to the first zero.
        IntPtr pointer = getVersion();
        if (pointer != IntPtr.Zero)
        {
            version = Marshal.PtrToStringAnsi(pointer);
        }
        return version;
    }

    internal void Binarize(IntPtr image, int width, int height, int stride, int integration, float alpha, int reverse, int autoBinary, int codeType)
    {
        // The pointer the native call returns is discarded.
        binarize(image, width, height, stride, integration, alpha, reverse, autoBinary, codeType);
    }

    /// <summary>
    /// Both strings are marshaled as UTF-16 wide strings per the delegate's LPWStr attributes, and
    /// the native int comes back unchanged.
    /// </summary>
    internal int ConvertToGrayscale(string input, PnmCodec.GrayscaleConversion conversion, int integration, float alpha, int reverse, int autoBinary, string output)
    {
        return convertToGrayscale(input, conversion, integration, alpha, reverse, autoBinary, output);
    }

    /// <summary>
    /// Reads a whole manifest resource, named assembly name, separator, folder, separator, file
    /// name, into an array sized from the stream's Length. GetManifestResourceStream returns null
    /// for an unknown name, and reading Length then throws.
    /// </summary>
    private static byte[] LoadResource(string folder, string fileName)
    {
        string name = Assembly.GetExecutingAssembly().GetName().Name;
        using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name + StringResources.GetString(1601130967) + folder + StringResources.GetString(1601130967) + fileName))
        {
            byte[] data = new byte[manifestResourceStream.Length];
            manifestResourceStream.Read(data, 0, data.Length);
            manifestResourceStream.Seek(0L, SeekOrigin.Begin);
            return data;
        }
    }

    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int GrayscaleConvertDelegate([MarshalAs(UnmanagedType.LPWStr)]string input, PnmCodec.GrayscaleConversion conversion, int integration, float alpha, int reverse, int autoBinary, [MarshalAs(UnmanagedType.LPWStr)]string output);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr NativeStringDelegate();
}
