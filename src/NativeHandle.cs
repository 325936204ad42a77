/*
 * Wraps a native parameter object that is created in the constructor and exposes get and set
 * access to its fields through NativeMethods calls on the stored handle. Each accessor calls
 * ThrowIfDisposed before it touches the handle, and OnNativeDispose frees the native object.
 */
using System; 
public sealed class NativeHandle : DisposableHandle
{
    /// <summary>
    /// The native object is allocated here and stored with SetHandle, so every accessor can use
    /// GetHandle right after construction.
    /// </summary>
    public NativeHandle() : base(true)
    {
        base.SetHandle(NativeMethods.CreateComponentParameters());
    }

    public uint GetBitDepth()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersBpp(GetHandle());
    }

    public void SetBitDepth(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetComponentParametersBpp(GetHandle(), value);
    }

    public uint GetDx()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersDx(GetHandle());
    }

    public void SetDx(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetComponentParametersDx(GetHandle(), value);
    }

    public uint GetDy()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersDy(GetHandle());
    }

    public void SetDy(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetComponentParametersDy(GetHandle(), value);
    }

    public uint GetHeight()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersH(GetHandle());
    }

    public void SetHeight(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetComponentParametersH(GetHandle(), value);
    }

    public uint GetPrecision()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersPrec(GetHandle());
    }

    public void SetPrecision(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetComponentParametersPrec(GetHandle(), value);
    }

    /// <summary>
    /// Only a native value of exactly 1 reads as true; 0, 2 or any other value reads as false.
    /// </summary>
    public bool IsSigned()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersSgnd(GetHandle()) == 1u;
    }

    public void SetSigned(bool flag)
    {
        ThrowIfDisposed();
        // Writes 1 for true and 0 for false, which matches the exact test in IsSigned.
        NativeMethods.SetComponentParametersSgnd(GetHandle(), flag ? 1u : 0u);
    }

    public uint GetWidth()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersW(GetHandle());
    }

    public void SetWidth(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetComponentParametersW(GetHandle(), value);
    }

    public uint GetX0()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersX0(GetHandle());
    }

    public void SetX0(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetComponentParametersX0(GetHandle(), value);
    }

    public uint GetY0()
    {
        ThrowIfDisposed();
        return NativeMethods.GetComponentParametersY0(GetHandle());
    }

    public void SetY0(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetComponentParametersY0(GetHandle(), value);
    }

    /// <summary>
    /// Runs the base cleanup first. It then frees the native object unless the handle is zero, so a
    /// zero handle is never passed to DestroyComponentParameters.
    /// </summary>
    protected override void OnNativeDispose()
    {
        base.OnNativeDispose();
        if (GetHandle() == IntPtr.Zero)
        {
            return;
        }
        NativeMethods.DestroyComponentParameters(GetHandle());
    }
}
