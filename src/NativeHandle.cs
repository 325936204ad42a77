using System; 
public sealed class NativeHandle : DisposableHandle
{
    public NativeHandle() : base(true)
    {
        base.SetHandle(NativeMethods.CreateHandle());
    }

    public uint IsDisposed()
    {
        ThrowIfDisposed();
        return NativeMethods.GetUIntA(GetHandle());
    }

    public void SetBitDepth(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetUIntA(GetHandle(), value);
    }

    public uint OwnsHandle()
    {
        ThrowIfDisposed();
        return NativeMethods.GetUIntB(GetHandle());
    }

    public void SetDx(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetUIntB(GetHandle(), value);
    }

    public uint GetUIntC()
    {
        ThrowIfDisposed();
        return NativeMethods.GetUIntC(GetHandle());
    }

    public void SetDy(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetUIntC(GetHandle(), value);
    }

    public uint GetUIntD()
    {
        ThrowIfDisposed();
        return NativeMethods.GetUIntD(GetHandle());
    }

    public void SetHeight(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetUIntD(GetHandle(), value);
    }

    public uint GetUIntE()
    {
        ThrowIfDisposed();
        return NativeMethods.GetUIntE(GetHandle());
    }

    public void SetPrecision(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetUIntE(GetHandle(), value);
    }

    public bool GetFlag()
    {
        ThrowIfDisposed();
        return NativeMethods.GetFlag(GetHandle()) == 1u;
    }

    public void SetSigned(bool flag)
    {
        ThrowIfDisposed();
        NativeMethods.SetFlag(GetHandle(), flag ? 1u : 0u);
    }

    public uint GetUIntF()
    {
        ThrowIfDisposed();
        return NativeMethods.GetUIntF(GetHandle());
    }

    public void SetWidth(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetUIntF(GetHandle(), value);
    }

    public uint GetUIntG()
    {
        ThrowIfDisposed();
        return NativeMethods.GetUIntG(GetHandle());
    }

    public void SetUIntG(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetUIntG(GetHandle(), value);
    }

    public uint GetUIntH()
    {
        ThrowIfDisposed();
        return NativeMethods.GetUIntH(GetHandle());
    }

    public void SetUIntH(uint value)
    {
        ThrowIfDisposed();
        NativeMethods.SetUIntH(GetHandle(), value);
    }

    protected override void OnNativeDispose()
    {
        base.OnNativeDispose();
        if (GetHandle() == IntPtr.Zero)
        {
            return;
        }
        NativeMethods.DestroyHandle(GetHandle());
    }
}
