using System;

/// <summary>
/// Owns one native block of decoder parameters (opj_dparameters_t*); it is released on dispose.
/// </summary>
public sealed class NativeSettings : DisposableHandle
{
    public NativeSettings() : base(true)
    {
        base.SetHandle(NativeMethods.CreateDecoderParameters());
    }

    protected override void OnNativeDispose()
    {
        base.OnNativeDispose();
        if (this.GetHandle() == IntPtr.Zero)
        {
            return;
        }
        NativeMethods.DestroyDecoderParameters(this.GetHandle());
    }
}
