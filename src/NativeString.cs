using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Reads a NUL-terminated string that native code owns; the pointer is not freed.
/// </summary>
internal static class NativeString
{
    /// <summary>
    /// utf8 selects UTF-8 decoding, otherwise the ANSI code page; a null pointer gives null.
    /// </summary>
    public static string Read(IntPtr pointer, bool utf8)
    {
        if (pointer == IntPtr.Zero)
            return null;
        if (!utf8)
            return Marshal.PtrToStringAnsi(pointer);
        var length = 0;
        while (Marshal.ReadByte(pointer, length) != 0)
            length++;
        var bytes = new byte[length];
        Marshal.Copy(pointer, bytes, 0, length);
        return Encoding.UTF8.GetString(bytes);
    }
}
