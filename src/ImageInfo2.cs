using System;

public sealed class ImageInfo2 : DisposableHandle {

  internal ImageInfo2(IntPtr handle) :
    base( true ) {
      SetHandle( handle );
    }

    public ushort IsDisposed( ) {
      ThrowIfDisposed( );
    return NativeMethods.ss(GetHandle( ));
  }

    public uint GetWidth( ) {
      ThrowIfDisposed( );
    return NativeMethods.uu(GetHandle( ));
  }

    public IntPtr GetDataPointer( ) {
      ThrowIfDisposed( );
    return NativeMethods.sx(GetHandle( ));
  }

    public uint OwnsHandle( ) {
      ThrowIfDisposed( );
    return NativeMethods.uv(GetHandle( ));
  }

    public uint GetPlanes( ) {
      ThrowIfDisposed( );
    return NativeMethods.uw(GetHandle( ));
  }

    public uint GetRowBytes( ) {
      ThrowIfDisposed( );
    return NativeMethods.ux(GetHandle( ));
  }

    public uint GetFrameIndex( ) {
      ThrowIfDisposed( );
    return NativeMethods.uy(GetHandle( ));
  }

    public uint GetCompression( ) {
      ThrowIfDisposed( );
    return NativeMethods.uz(GetHandle( ));
  }

    public uint GetResolutionX( ) {
      ThrowIfDisposed( );
    return NativeMethods.vr(GetHandle( ));
  }

    public bool IsValid() {
      ThrowIfDisposed( );
    return NativeMethods.vs(GetHandle( )) == 1;
  }

    public uint GetResolutionY() {
      ThrowIfDisposed( );
    return NativeMethods.vt(GetHandle( ));
  }

    public uint GetOrientation() {
      ThrowIfDisposed( );
    return NativeMethods.vu(GetHandle( ));
  }

    public uint GetPageCount() {
      ThrowIfDisposed( );
    return NativeMethods.J(GetHandle( ));
  }

    protected override void OnNativeDispose() {
      base.OnNativeDispose();
    }

}
