/*
 * Mirrors a native bitmap record field by field in sequential layout: width, height, stride (bytes
 * per row), a pointer to pixel memory and one further int. This lets a native result be read
 * directly into the class. ToByteArray copies Height × Stride bytes from that pointer into a
 * managed array, so the native memory must still be valid when it is called.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal sealed class NativeBitmap
{
    public readonly int Width;

    public readonly int Height;

    public readonly int Stride;

    private readonly IntPtr data;

    private readonly int reserved;

    public byte[] ToByteArray()
    {
        // Rows are Stride bytes long, and Stride can exceed the bytes needed for the pixels, so
        // any row padding is copied too.
        byte[] array = new byte[this.Height * this.Stride];
        Marshal.Copy(this.data, array, 0, array.Length);
        return array;
    }
}
