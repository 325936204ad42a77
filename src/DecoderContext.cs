using System;

/// <summary>
/// Owns one native stream (opj_stream_t*); it is destroyed on dispose.
/// </summary>
public sealed class DecoderContext : DisposableHandle
{
    internal DecoderContext(IntPtr handle) : base(true)
    {
        this.SetHandle(handle);
    }

    protected override void OnNativeDispose()
    {
        base.OnNativeDispose();
        if (this.GetHandle() == IntPtr.Zero)
        {
            return;
        }
        NativeMethods.DestroyStream(this.GetHandle());
    }
}
