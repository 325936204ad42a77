using System;

/// <summary>
/// A JBIG2 image decoded by the native library; pixData points to the NativeBitmap it fills.
/// </summary>
internal sealed class JBIG2Image
{
    internal IntPtr pixData;
}
