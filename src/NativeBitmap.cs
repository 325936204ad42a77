using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal sealed class NativeBitmap
{
    public readonly int Flags;

    public readonly int Width;

    public readonly int Height;

    private readonly IntPtr data;

    private readonly int reserved;

    public byte[] ToByteArray()
    {
        byte[] array = new byte[this.Width * this.Height];
        Marshal.Copy(this.data, array, 0, array.Length);
        return array;
    }
}
