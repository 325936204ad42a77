/*
 * Wraps a native image object behind a disposable handle, and each accessor checks for disposal
 * before passing the raw handle to a single NativeMethods call. GetComponents walks the native
 * component list by index and wraps each pointer in an ImageInfo2. GetIccProfile copies the native
 * profile bytes into managed memory. ToBitmap fetches a native pixel buffer and converts 8-bit
 * grey or 8-bit three-plane data into a GDI+ Bitmap. Disposal runs the base cleanup and then
 * destroys the native image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

public sealed class ImageHandle : DisposableHandle
{
    /// <summary>
    /// Stores the native pointer as given; OnNativeDispose later passes it to DestroyImage.
    /// </summary>
    internal ImageHandle( IntPtr handle ) : base( true ) {
        SetHandle( handle );
    }

    public uint GetX0( ) {
        ThrowIfDisposed( );
        return NativeMethods.GetImageX0(GetHandle( ));
    }

    public void SetX0( uint value ) {
        ThrowIfDisposed( );
        NativeMethods.SetImageX0(GetHandle( ), value);
    }

    public uint GetX1( ) {
        ThrowIfDisposed( );
        return NativeMethods.GetImageX1(GetHandle( ));
    }

    public void SetX1( uint value ) {
        ThrowIfDisposed( );
        NativeMethods.SetImageX1(GetHandle( ), value);
    }

    public uint GetY0( ) {
        ThrowIfDisposed( );
        return NativeMethods.GetImageY0(GetHandle( ));
    }

    public void SetY0( uint value ) {
        ThrowIfDisposed( );
        NativeMethods.SetImageY0(GetHandle( ), value);
    }

    public uint GetY1( ) {
        ThrowIfDisposed( );
        return NativeMethods.GetImageY1(GetHandle( ));
    }

    public void SetY1( uint value ) {
        ThrowIfDisposed( );
        NativeMethods.SetImageY1(GetHandle( ), value);
    }

    public uint GetComponentCount( ) {
        ThrowIfDisposed( );
        return NativeMethods.GetImageComponentCount(GetHandle( ));
    }

    public FrameInfo GetColorSpace( ) {
        ThrowIfDisposed( );
        return NativeMethods.GetImageColorSpace(GetHandle( ));
    }

    public void SetColorSpace( FrameInfo info ) {
        ThrowIfDisposed( );
        NativeMethods.SetImageColorSpace(GetHandle( ), info);
    }

    /// <summary>
    /// Indices are probed from 0 upward until the native side returns a zero pointer, so the array
    /// holds the leading non-zero components; e.g. pointers at 0 and 1 and zero at 2 give two
    /// entries. Disposing one of the returned ImageInfo2 objects calls no native destroy function.
    /// </summary>
    public ImageInfo2[] GetComponents( ) {
        ThrowIfDisposed( );
        List<ImageInfo2> components = new List<ImageInfo2>();
        for ( int i = 0; true; i++ ) {
            IntPtr component = NativeMethods.GetImageComponent(GetHandle( ), (uint)i);
            if ( component == IntPtr.Zero ) {
                break;
            }
            components.Add( new ImageInfo2( component ) );
        }
        return components.ToArray( );
    }

    /// <summary>
    /// Length and buffer come from two separate native calls. A zero pointer or a zero length
    /// yields null rather than an empty array; otherwise the bytes are copied into a managed array.
    /// </summary>
    public byte[] GetIccProfile( ) {
        ThrowIfDisposed( );
        uint size = NativeMethods.GetImageIccProfileLen(GetHandle( ));
        IntPtr profile = NativeMethods.GetImageIccProfileBuf(GetHandle( ));
        if ( profile == IntPtr.Zero || size == 0 ) {
            return null;
        }
        var buffer = new byte[size];
        Marshal.Copy( profile, buffer, 0, ( int ) size );
        return buffer;
    }

    /// <summary>
    /// The pixel buffer returned by native code must be passed to Free on every path: after a
    /// failing call, after a rejected sample count, and in the finally block once copying ends.
    /// Only 8-bit samples with one or three samples per pixel are converted; anything else throws
    /// NotSupportedException.
    /// </summary>
    public unsafe Bitmap ToBitmap() {
        ThrowIfDisposed( );
        IntPtr pImage;
        uint imageWidth;
        uint imageHeight;
        uint samplesPerPixel;
        uint bitsPerSample;
        if ( NativeMethods.GetImagePixels(GetHandle( ), false, out pImage, out imageWidth, out imageHeight, out samplesPerPixel, out bitsPerSample) != 0 ) {
            if ( pImage != IntPtr.Zero ) {
                NativeMethods.Free( pImage );
            }
            throw new NotSupportedException( StringResources.GetString(1601110874) );
        }
        if ( samplesPerPixel != 3 && samplesPerPixel != 1 ) {
            if ( pImage != IntPtr.Zero ) {
                NativeMethods.Free( pImage );
            }
            throw new NotSupportedException( StringResources.GetString(1601110874) );
        }
        Bitmap bitmap = null;
        BitmapData bd = null;
        try {
            if ( bitsPerSample == 8 ) {
                switch ( samplesPerPixel ) {
                    case 1:
                        bitmap = new Bitmap( ( int ) imageWidth, ( int ) imageHeight, PixelFormat.Format8bppIndexed );
                        // Format8bppIndexed needs a palette; mapping index i to grey (i,i,i) makes
                        // each source byte show as its own grey level.
                        var palette = bitmap.Palette;
                        for ( int i = 0; i < 256; i++ ) palette.Entries[ i ] = Color.FromArgb( i, i, i );
                        bitmap.Palette = palette;
                        {
                            var rect = new Rectangle( 0, 0, ( int ) imageWidth, ( int ) imageHeight );
                            bd = bitmap.LockBits( rect, ImageLockMode.WriteOnly, bitmap.PixelFormat );
                            var pNative = bd.Scan0;
                            var stride = bd.Stride;
                            // Source rows are packed at imageWidth bytes, but destination rows are
                            // Stride bytes apart (padded to a multiple of four), so each row is
                            // copied on its own; e.g. width 5 reads at 0, 5, 10 and writes at 0,
                            // 8, 16.
                            for ( int y = 0; y < imageHeight; y++ ) {
                                var p = IntPtr.Add( pImage, ( int ) ( y * imageWidth ) );
                                NativeMethods.CopyMemory(IntPtr.Add(pNative, y * stride), p, ( int ) imageWidth);
                            }
                        }
                        break;
                    case 3:
                        bitmap = new Bitmap( ( int ) imageWidth, ( int ) imageHeight, PixelFormat.Format24bppRgb );
                        {
                            var rect = new Rectangle( 0, 0, ( int ) imageWidth, ( int ) imageHeight );
                            bd = bitmap.LockBits( rect, ImageLockMode.WriteOnly, bitmap.PixelFormat );
                            var pDest = bd.Scan0;
                            var stride = bd.Stride;
                            // Source data is planar: the whole first plane, then the second plane
                            // marginPerChannel (width*height) bytes later, then the third.
                            // Format24bppRgb stores each pixel as blue, green, red, so the first
                            // plane goes to byte 2 (red) and the third to byte 0.
                            var pSrc = ( byte* ) ( void* ) pImage;
                            var pDestination = ( byte* ) ( void* ) pDest;
                            // Padding bytes at the end of each destination row; e.g. width 5 gives
                            // 15 pixel bytes, Stride 16 and add 1.
                            var add = stride - imageWidth * samplesPerPixel;
                            var marginPerChannel = imageWidth * imageHeight;
                            for ( int y = 0; y < imageHeight; y++ ) {
                                for ( int x = 0; x < imageWidth; x++ ) {
                                    pDestination[ 2 ] = *pSrc;
                                    pDestination[ 1 ] = *( pSrc + marginPerChannel );
                                    pDestination[ 0 ] = *( pSrc + marginPerChannel * 2 );
                                    pSrc++;
                                    pDestination += samplesPerPixel;
                                }
                                pDestination += ( int ) add;
                            }
                        }
                        break;
                }
            } else {
                throw new NotSupportedException( StringResources.GetString(1601110874) );
            }
        } catch {
            // On failure the bits are unlocked and the bitmap disposed here. bd is cleared so the
            // finally block does not unlock a second time, and then the exception is rethrown.
            if ( bitmap != null && bd != null ) {
                bitmap.UnlockBits( bd );
            }
            bitmap?.Dispose( );
            bitmap = null;
            bd = null;
            throw;
        }
        finally {
            // Runs on success and on failure: it frees the native pixel buffer and, on success,
            // unlocks the bitmap so the caller gets a usable image.
            if ( pImage != IntPtr.Zero ) {
                NativeMethods.Free( pImage );
            }
            if ( bitmap != null && bd != null ) {
                bitmap.UnlockBits( bd );
            }
        }
        return bitmap;
    }

    protected override void OnNativeDispose() {
        // The base cleanup runs first; DestroyImage is skipped for a zero handle.
        base.OnNativeDispose( );
        if ( GetHandle( ) == IntPtr.Zero ) {
            return;
        }
        NativeMethods.DestroyImage(GetHandle( ));
    }
}
