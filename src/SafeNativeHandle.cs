/*
 * Owns a native codec pointer. On release it runs the base release logic first and then destroys
 * the codec, skipping the destroy call when the handle is zero.
 */
using System;

public sealed class SafeNativeHandle : DisposableHandle
{
    internal SafeNativeHandle(IntPtr handle) : base(true)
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
        NativeMethods.DestroyCodec(this.GetHandle());
    }
}
