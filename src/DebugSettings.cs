using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// A native library loaded from its bytes: they are written to a temporary file, which is opened
/// with dlopen (Mono on Linux; LoadLibrary would do this on Windows).
/// </summary>
internal sealed class DebugSettings
{
    private const int RTLD_NOW = 2;

    private readonly IntPtr handle;

    private DebugSettings(IntPtr handle)
    {
        this.handle = handle;
    }

    internal static DebugSettings Load(byte[] library)
    {
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, library);
        IntPtr handle = dlopen(path, RTLD_NOW);
        File.Delete(path);
        if (handle == IntPtr.Zero)
        {
            throw new DllNotFoundException(Marshal.PtrToStringAnsi(dlerror()));
        }
        return new DebugSettings(handle);
    }

    /// <summary>
    /// Binds the export with the given name as a delegate of type T.
    /// </summary>
    internal T GetExport<T>(string name)
    {
        return Marshal.GetDelegateForFunctionPointer<T>(dlsym(handle, name));
    }

    [DllImport("libdl.so.2")]
    private static extern IntPtr dlopen(string fileName, int flags);

    [DllImport("libdl.so.2")]
    private static extern IntPtr dlsym(IntPtr handle, string name);

    [DllImport("libdl.so.2")]
    private static extern IntPtr dlerror();
}
