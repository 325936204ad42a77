/*
 * Copies the input bytes into unmanaged memory and keeps a second unmanaged block holding a struct
 * with the data pointer, length and read position. That struct is the user data the native stream
 * passes to the static Read, Seek and Skip callbacks, which move its position. LoadImage must
 * succeed before ToBitmap or GetRawData, which otherwise throw InvalidOperationException.
 * LoadImage rebuilds the stream, codec and settings for the given format and reads the header to
 * set width and height. Dispose releases the handles and both unmanaged blocks once.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Decodes one JBIG2 image from an in-memory copy of its bytes; the native decoder pulls data
/// through the Read, Seek and Skip callbacks.
/// </summary>
public sealed class ImageDecoder : IDisposable
{
    /// <summary>
    /// Managed copy of the stream struct; its position stays 0 because the callbacks only advance
    /// the unmanaged copy.
    /// </summary>
    private readonly JBIG2StreamStruct _jBIG2Stream;
    private readonly IntPtr _jBIG2StreamStructPtr;
    /// <summary>
    /// Held in fields for the decoder's lifetime and registered again on every stream LoadImage
    /// creates.
    /// </summary>
    private readonly DelegatePointer<ReadCallback> m_readCallback;
    private readonly DelegatePointer<SeekCallback> m_seekCallback;
    private readonly DelegatePointer<SkipCallback> m_skipCallback;
    private SafeNativeHandle _codec;
    private NativeSettings _parameters;
    private ImageHandle _image;
    private DecoderContext _stream;
    private int _height;
    private bool disposed;
    private int _width;

    public ImageDecoder(byte[] input)
    {
        var stream = new JBIG2StreamStruct
        {
            data = Marshal.AllocHGlobal(input.Length),
            length = input.Length,
            position = 0,
        };

        _jBIG2Stream = stream;
        Marshal.Copy(input, 0, _jBIG2Stream.data, _jBIG2Stream.length);
        var size = Marshal.SizeOf(_jBIG2Stream);
        _jBIG2StreamStructPtr = Marshal.AllocHGlobal(size);
        // The block is freshly allocated, so there is no old structure content to release before
        // writing.
        Marshal.StructureToPtr(_jBIG2Stream, _jBIG2StreamStructPtr, false);
        m_readCallback = new DelegatePointer<ReadCallback>(Read);
        m_seekCallback = new DelegatePointer<SeekCallback>(Seek);
        m_skipCallback = new DelegatePointer<SkipCallback>(Skip);
    }

    public int GetHeight() => _height;

    private void SetHeight(int value) => _height = value;

    public bool IsDisposed() => disposed;

    private void SetDisposed(bool value) => disposed = value;

    public int GetWidth() => _width;

    private void SetWidth(int value) => _width = value;

    public bool LoadImage(ImageType format)
    {
        // Previous handles are released and nulled first, so a failed attempt leaves _image null
        // and ToBitmap or GetRawData throw.
        _codec?.Dispose();
        _parameters?.Dispose();
        _image?.Dispose();
        _codec = null;
        _parameters = null;
        _image = null;
        // Each attempt reads from the start of the data on a fresh stream: a failed header read
        // has consumed the previous one, and the caller retries other formats on this decoder.
        _stream?.Dispose();
        // Writing the managed copy, still at position 0, over the unmanaged struct undoes the
        // position that earlier callbacks advanced.
        Marshal.StructureToPtr(_jBIG2Stream, _jBIG2StreamStructPtr, false);
        _stream = NativeWrapper.CreateDefaultStream(true);
        NativeWrapper.SetUserData(_stream, _jBIG2StreamStructPtr, null);
        NativeWrapper.SetUserDataLength(_stream, _jBIG2Stream.length);
        NativeWrapper.SetReadFunction(_stream, m_readCallback);
        NativeWrapper.SetSeekFunction(_stream, m_seekCallback);
        NativeWrapper.SetSkipFunction(_stream, m_skipCallback);
        _codec = NativeWrapper.CreateDecompressor(format);
        _parameters = new NativeSettings();
        NativeWrapper.SetDefaultDecoderParameters(_parameters);
        if (!NativeWrapper.SetupDecoder(_codec, _parameters))
            return false;
        if (!NativeWrapper.ReadHeader(_stream, _codec, out ImageHandle image))
            return false;
        // Width and height are taken as differences of the two bounds reported by the image
        // header, e.g. 612 - 12 gives 600.
        SetWidth((int)(image.GetX1() - image.GetX0()));
        SetHeight((int)(image.GetY1() - image.GetY0()));
        _image = image;
        return true;
    }

    public System.Drawing.Bitmap ToBitmap()
    {
        if (_image == null || _image.IsDisposed())
        {
            throw new InvalidOperationException();
        }

        if (!NativeWrapper.Decode(_codec, _stream, _image))
        {
            throw new InvalidOperationException();
        }

        return _image.ToBitmap();
    }

    public byte[] GetRawData()
    {
        if (_image == null || _image.IsDisposed())
        {
            throw new InvalidOperationException();
        }

        if (!NativeWrapper.Decode(_codec, _stream, _image))
        {
            throw new InvalidOperationException();
        }

        return _image.GetIccProfile();
    }

    private static unsafe ulong Read(IntPtr buffer, ulong length, IntPtr state)
    {
        var pHandle = (JBIG2StreamStruct*)state;
        // Copies at most the bytes left. With length 100, position 90 and a request of 32, it
        // copies 10, and the next call returns ulong.MaxValue as the end signal.
        var size = (int)Math.Min((ulong)((*pHandle).length - (*pHandle).position), length);
        if (size <= 0)
            return ulong.MaxValue;
        NativeMethods.CopyMemory(buffer, IntPtr.Add((*pHandle).data, (*pHandle).position), size);
        (*pHandle).position += size;
        return (ulong)size;
    }

    private static unsafe int Seek(ulong offset, IntPtr state)
    {
        var pHandle = (JBIG2StreamStruct*)state;
        // Offsets past the end clamp to the length, so seeking to 500 in 100 bytes leaves position
        // 100; it always reports 1.
        var position = Math.Min((ulong)(*pHandle).length, offset);
        (*pHandle).position = (int)position;
        return 1;
    }

    private static unsafe long Skip(ulong offset, IntPtr state)
    {
        var pHandle = (JBIG2StreamStruct*)state;
        // Advances like Read without copying, and returns -1 once no bytes remain.
        var size = (int)Math.Min((ulong)((*pHandle).length - (*pHandle).position), offset);
        if (size <= 0)
            return -1;
        (*pHandle).position += size;
        return size;
    }

    public void Dispose()
    {
        Dispose(true);
    }

    private void Dispose(bool disposing)
    {
        // A second call returns here, so the unmanaged blocks are freed only once.
        if (IsDisposed())
            return;
        SetDisposed(true);
        if (disposing)
        {
            _codec?.Dispose();
            _parameters?.Dispose();
            _image?.Dispose();
            _stream?.Dispose();
            Marshal.FreeHGlobal(_jBIG2Stream.data);
            Marshal.FreeHGlobal(_jBIG2StreamStructPtr);
        }
    }
}
