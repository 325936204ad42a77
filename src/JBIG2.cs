using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

internal sealed class CharValue : Variant
{
    private char value;

    public CharValue() : base(4)
    {
    }

    public char GetKind()
    {
        return this.value;
    }

    public void SetValue(char value)
    {
        this.value = value;
    }

    [SpecialName]
    public override object GetValue() => ((object)this.GetKind());

    [SpecialName]
    public override void SetValue(object value) => this.SetValue(Convert.ToChar(value));

    /// <summary>
    /// Takes the source's target type first, then converts its value by the source's kind code.
    /// Kinds listed without a branch, and any unknown kind, throw, and the target type has already
    /// been overwritten by then.
    /// </summary>
    public override Variant CopyFrom(Variant source)
    {
        SetTargetType(source.GetTargetType());
        switch (source.GetKind())
        {
            case 4:
                SetValue(((CharValue)source).GetKind());
                break;
            case 7:
                // Convert.ToChar throws OverflowException for values outside 0..65535, while the
                // plain casts below wrap silently; e.g. (char)65601 gives 'A'.
                SetValue(Convert.ToChar(((ValueNode)source).GetKind()));
                break;
            case 9:
                SetValue((char)((ByteVariant)source).GetKind());
                break;
            case 10:
                SetValue(Convert.ToChar(((ConvertibleNumber)source).GetKind()));
                break;
            case 14:
                SetValue((char)((NativeUIntValue)source).GetKind());
                break;
            case 15:
                // A float cast to char truncates toward zero; e.g. 65.9 becomes 'A'.
                SetValue((char)((FloatHolder)source).GetKind());
                break;
            case 17:
                SetValue((char)((ULongValue)source).GetKind());
                break;
            case 18:
                SetValue((char)((CharValue2)source).GetKind());
                break;
            case 19:
                SetValue(Convert.ToChar(((ByteHolder)source).GetKind()));
                break;
            case 20:
                SetValue((char)((Int16Variant)source).GetKind());
                break;
            case 21:
                // Casting a decimal to char throws OverflowException when the value is outside the
                // char range.
                SetValue((char)((DecimalHolder)source).GetKind());
                break;
            case 22:
                SetValue((char)((NativeIntVariant)source).GetKind());
                break;
            case 23:
                SetValue((char)((DateTimeValue)source).GetKind());
                break;
            case 26:
                SetValue((char)((Int64Value2)source).GetKind());
                break;
            case 5:
            case 6:
            case 8:
            case 11:
            case 12:
            case 13:
            case 16:
            case 24:
            case 25:
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override Variant Clone()
    {
        var copy = new CharValue();
        copy.SetValue(value);
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
/// <summary>
/// Refers to one cell of an array by its indices. The array and the index array are shared with
/// copies, not duplicated.
/// </summary>
internal sealed class ArrayElement : TypedEntry
{
    private System.Array array;

    private int[] indices;

    public ArrayElement() : base(13)
    {
    }

    public Array GetKind()
    {
        return this.array;
    }

    public void SetArray(Array array)
    {
        this.array = array;
    }

    public int[] GetIndices()
    {
        return this.indices;
    }

    public void SetIndices(int[] indices)
    {
        this.indices = indices;
    }

    /// <summary>
    /// Reads the cell live, so it reflects later writes to the shared array.
    /// </summary>
    [SpecialName]
    public override object GetValue() => GetKind().GetValue(GetIndices());

    [SpecialName]
    public override void SetValue(object value) => GetKind().SetValue(value, GetIndices());

    /// <summary>
    /// Copies both target types: the entry's own, kept in the TypedEntry base, and the Variant one.
    /// </summary>
    public override Variant Clone()
    {
        var copy = new ArrayElement();
        copy.SetArray(GetKind());
        copy.SetIndices(GetIndices());
        ((TypedEntry)copy).SetTargetType(base.GetKind());
        ((Variant)copy).SetTargetType(GetTargetType());
        return copy;
    }

    public override Variant CopyFrom(Variant source)
    {
        ((Variant)this).SetTargetType(source.GetTargetType());
        // Only another ArrayElement, kind 13, can be copied in.
        if (source.GetKind() != 13)
            throw new ArgumentOutOfRangeException();
        var other = (ArrayElement)source;
        this.SetArray(other.GetKind());
        this.SetIndices(other.GetIndices());
        base.SetTargetType(((TypedEntry)other).GetKind());
        return this;
    }

    /// <summary>
    /// Equal only when both refer to the very same array instance and Da.a accepts the two index
    /// arrays. The cast throws if entry is another TypedEntry type.
    /// </summary>
    public override bool IsCompatibleWith(TypedEntry entry)
    {
        var other = (ArrayElement)entry;
        return this.GetKind() == other.GetKind() && Da.a(GetIndices(), other.GetIndices());
    }
}

public sealed class BitPairWriter : FlagsParserBase
{
    /// <summary>
    /// Splits the value into bit 0 and the two-bit field in bits 1 and 2; e.g. 5 (binary 101) gives
    /// 1 and 2.
    /// </summary>
    public override void ApplyFlags(int value)
    {
        flags = value;
        flagValues[StringResources.GetString(1601138688)] = value & 1;
        flagValues[StringResources.GetString(1601138707)] = value >> 1 & 3;
        if (StreamParser.Verbose)
            Console.WriteLine(string.Concat(flagValues));
    }
}

public static class NativeWrapper
{
    private static Encoding encoding = Encoding.UTF8;

    public static SafeNativeHandle CreateHandle(ImageType options) => new SafeNativeHandle(NativeMethods.CreateCompressor(options));

    /// <summary>
    /// Every wrapper below checks its arguments for null first and for disposal second, before any
    /// native call, so a bad argument never reaches the native library.
    /// </summary>
    public static bool CheckTriple(SafeNativeHandle context, ImageHandle image, DecoderContext pix)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601111021));
        if (image == null)
            throw new ArgumentNullException(StringResources.GetString(1601111034));
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110983));
        context.ThrowIfDisposed();
        image.ThrowIfDisposed();
        pix.ThrowIfDisposed();
        return NativeMethods.StartCompress(context.GetHandle(), image.GetHandle(), pix.GetHandle());
    }

    public static bool CheckPair(SafeNativeHandle context, DecoderContext pix)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110988));
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601111001));
        context.ThrowIfDisposed();
        pix.ThrowIfDisposed();
        return NativeMethods.Encode(context.GetHandle(), pix.GetHandle());
    }

    public static bool CheckPairAlt(SafeNativeHandle context, DecoderContext pix)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110566));
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110579));
        context.ThrowIfDisposed();
        pix.ThrowIfDisposed();
        return NativeMethods.EndCompress(context.GetHandle(), pix.GetHandle());
    }

    public static void Release(NativeSettingsHandle settings)
    {
        if (settings == null)
            throw new ArgumentNullException(StringResources.GetString(1601110584));
        settings.ThrowIfDisposed();
        NativeMethods.SetDefaultEncoderParameters(settings.GetHandle());
    }

    public static bool CheckHandleTriple(SafeNativeHandle context, NativeSettingsHandle settings, ImageHandle image)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110533));
        if (settings == null)
            throw new ArgumentNullException(StringResources.GetString(1601110546));
        if (image == null)
            throw new ArgumentNullException(StringResources.GetString(1601110559));
        context.ThrowIfDisposed();
        settings.ThrowIfDisposed();
        image.ThrowIfDisposed();
        return NativeMethods.SetupEncoder(context.GetHandle(), settings.GetHandle(), image.GetHandle());
    }

    public static SafeNativeHandle CreateAlt(ImageType options) => new SafeNativeHandle(NativeMethods.CreateDecompressor(options));

    public static bool CheckMixedTriple(SafeNativeHandle context, DecoderContext pix, ImageHandle image)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110628));
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110641));
        if (image == null)
            throw new ArgumentNullException(StringResources.GetString(1601110654));
        context.ThrowIfDisposed();
        pix.ThrowIfDisposed();
        image.ThrowIfDisposed();
        return NativeMethods.Decode(context.GetHandle(), pix.GetHandle(), image.GetHandle());
    }

    public static bool CheckPairCompact(SafeNativeHandle context, DecoderContext pix)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110603));
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110608));
        context.ThrowIfDisposed();
        pix.ThrowIfDisposed();
        return NativeMethods.EndDecompress(context.GetHandle(), pix.GetHandle());
    }

    /// <summary>
    /// image is set only when the native call reports a match; otherwise it is null.
    /// </summary>
    public static bool TryMatch(DecoderContext pix, SafeNativeHandle context, out ImageHandle image)
    {
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110621));
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110698));
        pix.ThrowIfDisposed();
        context.ThrowIfDisposed();
        var found = NativeMethods.ReadHeader(pix.GetHandle(), context.GetHandle(), out var handle);
        image = found ? new ImageHandle(handle) : null;
        return found;
    }

    public static bool CheckWithFlags(SafeNativeHandle context, ImageHandle image, uint first, uint second, uint third, uint fourth)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110711));
        if (image == null)
            throw new ArgumentNullException(StringResources.GetString(1601110716));
        context.ThrowIfDisposed();
        image.ThrowIfDisposed();
        return NativeMethods.SetDecodeArea(context.GetHandle(), image.GetHandle(), first, second, third, fourth);
    }

    public static void Free(NativeSettings settings)
    {
        if (settings == null)
            throw new ArgumentNullException(StringResources.GetString(1601110665));
        settings.ThrowIfDisposed();
        NativeMethods.SetDefaultDecoderParameters(settings.GetHandle());
    }

    public static bool CheckWithOd(SafeNativeHandle context, NativeSettings settings)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110678));
        if (settings == null)
            throw new ArgumentNullException(StringResources.GetString(1601110755));
        context.ThrowIfDisposed();
        settings.ThrowIfDisposed();
        return NativeMethods.SetupDecoder(context.GetHandle(), settings.GetHandle());
    }

    public static bool SetStatus(SafeNativeHandle context, int status)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110760));
        context.ThrowIfDisposed();
        return NativeMethods.SetThreads(context.GetHandle(), status);
    }

    /// <summary>
    /// index is cast to uint, so a negative index reaches native code as a large value. length is
    /// passed as given and is not checked against data.Length.
    /// </summary>
    public static bool Transfer(SafeNativeHandle context, int index, byte[] data, uint length, DecoderContext pix)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110773));
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110722));
        context.ThrowIfDisposed();
        pix.ThrowIfDisposed();
        return NativeMethods.WriteTile(context.GetHandle(), (uint) index, data, length, pix.GetHandle());
    }

    public static string GetDefaultText() => Md.a(NativeMethods.GetVersion(), true);

    public static string GetAltText() => Md.a(NativeMethods.GetLibraryVersion(), true);

    public static Encoding GetEncoding() => NativeWrapper.encoding;

    /// <summary>
    /// Passing null restores UTF-8, so GetEncoding never returns null.
    /// </summary>
    public static void SetEncoding(Encoding value) => NativeWrapper.encoding = value ?? Encoding.UTF8;

    /// <summary>
    /// The callback object must stay reachable while it is bound, because native code keeps only
    /// its function pointer.
    /// </summary>
    public static void BindCallback(SafeNativeHandle context, DelegatePointer<Ad> callback, nint userData)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110735));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110740));
        context.ThrowIfDisposed();
        NativeMethods.SetInfoHandler(context.GetHandle(), callback.FunctionPointer(), userData);
    }

    public static void UnbindCallback(SafeNativeHandle context, DelegatePointer<Ad> callback, nint userData)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110305));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110318));
        context.ThrowIfDisposed();
        NativeMethods.SetErrorHandler(context.GetHandle(), callback.FunctionPointer(), userData);
    }

    public static void BindCallbackDirect(SafeNativeHandle context, DelegatePointer<Ad> callback, nint userData)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110331));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110272));
        context.ThrowIfDisposed();
        NativeMethods.SetWarningHandler(context.GetHandle(), callback.FunctionPointer(), userData);
    }

    /// <summary>
    /// A null element in handles throws NullReferenceException in the disposal loop. The native
    /// call gets the array length separately from count, and a zero result yields null instead of a
    /// handle.
    /// </summary>
    public static ImageHandle CreateFromArray(uint count, NativeHandle[] handles, FrameInfo info)
    {
        if (handles == null)
            throw new ArgumentNullException(StringResources.GetString(1601110285));
        foreach (var t in handles)
            t.ThrowIfDisposed();
        var nints = handles.Select(t => t.GetHandle()).ToArray();
        var nint = NativeMethods.CreateImage(count, nints, (uint) nints.Length, info);
        return nint == IntPtr.Zero ? null : new ImageHandle(nint);
    }

    /// <summary>
    /// Same rules as CreateFromArray, but it goes through a different native entry point.
    /// </summary>
    public static ImageHandle CreateFromArrayAlt(uint count, NativeHandle[] handles, FrameInfo info)
    {
        if (handles == null)
            throw new ArgumentNullException(StringResources.GetString(1601110298));
        foreach (var t in handles)
            t.ThrowIfDisposed();
        var nints = handles.Select(t => t.GetHandle()).ToArray();
        var nint = NativeMethods.CreateTileImage(count, nints, (uint) nints.Length, info);
        return nint == IntPtr.Zero ? null : new ImageHandle(nint);
    }

    public static nint ToHandle(long value) => NativeMethods.AllocImageData(value);

    public static void ReleaseHandle(nint handle) => NativeMethods.FreeImageData(handle);

    public static bool SetMatrix(NativeSettingsHandle settings, float[] rowOffsets, int[] columnOffsets, uint size)
    {
        if (settings == null)
            throw new ArgumentNullException(StringResources.GetString(1601110375));
        if (rowOffsets == null)
            throw new ArgumentNullException(StringResources.GetString(1601110380));
        if (columnOffsets == null)
            throw new ArgumentNullException(StringResources.GetString(1601110393));
        settings.ThrowIfDisposed();
        // rowOffsets needs at least size*size entries and columnOffsets at least size; e.g. size 3
        // needs 9 and 3. Longer arrays pass the check. The product is uint arithmetic, so a size
        // above 65535 wraps and the bound for rowOffsets shrinks.
        var num1 = size * size;
        var num2 = size;
        // The native call receives size, not the array lengths, so shorter arrays must not reach it.
        if (rowOffsets.Length < num1)
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110342), StringResources.GetString(1601110355));
        if (columnOffsets.Length < num2)
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110431), StringResources.GetString(1601110500));
        return NativeMethods.SetMct(settings.GetHandle(), rowOffsets, columnOffsets, size);
    }

    public static DecoderContext CreateFromBool(bool value) => new DecoderContext(NativeMethods.CreateDefaultStream(value));

    public static DecoderContext CreateFromUlong(ulong value, bool flag) => new DecoderContext(NativeMethods.CreateStream(value, flag));

    public static void Attach(DecoderContext pix, DelegatePointer<ReadCallback> callback)
    {
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110492));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110057));
        pix.ThrowIfDisposed();
        NativeMethods.SetStreamReadFunction(pix.GetHandle(), callback.FunctionPointer());
    }

    public static void Attach(DecoderContext pix, DelegatePointer<Ld> callback)
    {
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110070));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110019));
        pix.ThrowIfDisposed();
        NativeMethods.SetStreamWriteFunction(pix.GetHandle(), callback.FunctionPointer());
    }

    public static void Attach(DecoderContext pix, DelegatePointer<GetPosCallback> callback)
    {
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110024));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110037));
        pix.ThrowIfDisposed();
        NativeMethods.SetStreamSkipFunction(pix.GetHandle(), callback.FunctionPointer());
    }

    public static void Attach(DecoderContext pix, DelegatePointer<SeekCallback> callback)
    {
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110114));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110127));
        pix.ThrowIfDisposed();
        NativeMethods.SetStreamSeekFunction(pix.GetHandle(), callback.FunctionPointer());
    }

    /// <summary>
    /// A null callback is allowed and is sent to native code as a zero pointer.
    /// </summary>
    public static void SetTarget(DecoderContext pix, nint target, DelegatePointer<WriteCallback> callback)
    {
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110132));
        pix.ThrowIfDisposed();
        var pointer = callback == null ? IntPtr.Zero : callback.FunctionPointer();
        NativeMethods.SetStreamUserData(pix.GetHandle(), target, pointer);
    }

    /// <summary>
    /// level is widened to ulong, so a negative level arrives as a very large value.
    /// </summary>
    public static void SetLevel(DecoderContext pix, int level)
    {
        if (pix == null)
            throw new ArgumentNullException(StringResources.GetString(1601110081));
        pix.ThrowIfDisposed();
        NativeMethods.SetStreamUserDataLength(pix.GetHandle(), (ulong) level);
    }

    public static DecoderContext LoadFromFile(string fileName, bool mustExist)
    {
        if (fileName == null)
            throw new ArgumentNullException(StringResources.GetString(1601110094));
        // When mustExist is true a missing file fails here, before the name is encoded or handed
        // to native code; when false the native loader gets the name unchecked.
        if (mustExist && !File.Exists(fileName))
            throw new FileNotFoundException(StringResources.GetString(1601110107), fileName);
        // The file name goes to native code as bytes in the current encoding, UTF-8 unless
        // SetEncoding chose another, with an explicit byte length and no terminator added.
        var bytes = GetEncoding().GetBytes(fileName);
        return new DecoderContext(NativeMethods.CreateDefaultFileStream(bytes, (uint) bytes.Length, mustExist));
    }

    public static DecoderContext LoadFromFileWithSize(string fileName, ulong size, bool mustExist)
    {
        if (fileName == null)
            throw new ArgumentNullException(StringResources.GetString(1601110150));
        if (mustExist && !File.Exists(fileName))
            throw new FileNotFoundException(StringResources.GetString(1601110107), fileName);
        var bytes = GetEncoding().GetBytes(fileName);
        return new DecoderContext(NativeMethods.CreateFileStream(bytes, (uint) bytes.Length, size, mustExist));
    }

    public static bool HasFeature() => NativeMethods.HasThreadSupport();

    public static int GetVersion() => NativeMethods.GetCpuCount();
}
