/*
 * Exposes read-only properties of one native image component, such as bit depth, size, offsets and
 * step values, each read by one NativeMethods call after a disposal check.
 */
using System;

public sealed class ImageInfo2 : DisposableHandle {

  internal ImageInfo2(IntPtr handle) :
    base( true ) {
      SetHandle( handle );
    }

    public ushort GetAlpha( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentAlpha(GetHandle( ));
  }

    public uint GetBitDepth( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentBpp(GetHandle( ));
  }

    /// <summary>
    /// Returns the raw native pointer without copying the data it points to.
    /// </summary>
    public IntPtr GetDataPointer( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentData(GetHandle( ));
  }

    public uint GetDx( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentDx(GetHandle( ));
  }

    public uint GetDy( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentDy(GetHandle( ));
  }

    public uint GetFactor( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentFactor(GetHandle( ));
  }

    public uint GetHeight( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentH(GetHandle( ));
  }

    public uint GetPrecision( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentPrec(GetHandle( ));
  }

    public uint GetDecodedResolutions( ) {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentResnoDecoded(GetHandle( ));
  }

    public bool IsSigned() {
      ThrowIfDisposed( );
    // Counts as signed only when the native flag equals exactly 1; any other value gives false.
    return NativeMethods.GetComponentSgnd(GetHandle( )) == 1;
  }

    public uint GetWidth() {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentW(GetHandle( ));
  }

    public uint GetX0() {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentX0(GetHandle( ));
  }

    public uint GetY0() {
      ThrowIfDisposed( );
    return NativeMethods.GetComponentY0(GetHandle( ));
  }

    protected override void OnNativeDispose() {
      // Only the base cleanup runs; unlike ImageHandle, no native destroy call is made for the
      // component pointer.
      base.OnNativeDispose();
    }

}
