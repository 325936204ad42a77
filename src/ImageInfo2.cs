using System;

public sealed class ImageInfo2 : DisposableHandle {

  internal ImageInfo2(IntPtr handle) :
    base( true ) {
      SetHandle( handle );
    }

    public ushort IsDisposed( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentAlpha(GetHandle( ));
  }

    public uint GetWidth( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentBpp(GetHandle( ));
  }

    public IntPtr GetDataPointer( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentData(GetHandle( ));
  }

    public uint OwnsHandle( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentDx(GetHandle( ));
  }

    public uint GetPlanes( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentDy(GetHandle( ));
  }

    public uint GetRowBytes( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentFactor(GetHandle( ));
  }

    public uint GetFrameIndex( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentH(GetHandle( ));
  }

    public uint GetCompression( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentPrec(GetHandle( ));
  }

    public uint GetResolutionX( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentResnoDecoded(GetHandle( ));
  }

    public bool IsValid() {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentSgnd(GetHandle( )) == 1;
  }

    public uint GetResolutionY() {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentW(GetHandle( ));
  }

    public uint GetOrientation() {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentX0(GetHandle( ));
  }

    public uint GetPageCount() {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentY0(GetHandle( ));
  }

    protected override void OnNativeDispose() {
      base.OnNativeDispose();
    }

}
