using System;
using System.Runtime.InteropServices;

/// <summary>
/// The in-memory data the stream callbacks read: a block of length bytes and the read position.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct JBIG2StreamStruct
{
    public IntPtr data;
    public int length;
    public int position;
}
