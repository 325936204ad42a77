/*
 * Wraps single values behind the Variant interface, decodes a small flag word, and forwards image
 * codec calls to native code through handle objects. CharValue holds a char and converts other
 * Variant kinds into it by switching on the source kind. ArrayElement holds no value of its own;
 * it reads and writes one slot of an Array through an index vector. BitPairWriter splits an int
 * into a one-bit field and a two-bit field, each stored under a looked-up key. NativeWrapper
 * checks its handle arguments for null and disposal before passing raw pointers on; its one piece
 * of shared state is the static Encoding that turns file names into bytes for the file stream
 * calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

/// <summary>
/// Variant of kind 4 holding a single char; the kind numbers of other variants select the
/// conversion used in CopyFrom.
/// </summary>
internal sealed class CharValue : Variant
{
    private char value;

    public CharValue() : base(4)
    {
    }

    public char GetChar()
    {
        return this.value;
    }

    public void SetValue(char value)
    {
        this.value = value;
    }

    [SpecialName]
    public override object GetValue() => this.GetChar();

    [SpecialName]
    public override void SetValue(object value) => this.SetValue(Convert.ToChar(value));

    public override Variant CopyFrom(Variant source)
    {
        // The target type is taken from source before the kind switch. An unsupported kind
        // therefore throws after this has already adopted the source's target type, while it keeps
        // its old char.
        SetTargetType(source.GetTargetType());
        // Each supported kind is read through its own typed getter after a cast to the class that
        // kind number maps to here; for example, kind 9 gives byte 65, which becomes 'A'. Kinds 7,
        // 10 and 19 go through Convert.ToChar, which throws for values it cannot turn into a char,
        // while the other kinds use a plain cast.
        switch (source.GetKind())
        {
            case 4:
                SetValue(((CharValue)source).GetChar());
                break;
            case 7:
                SetValue(Convert.ToChar(((ValueNode)source).GetObject()));
                break;
            case 9:
                SetValue((char)((ByteVariant)source).GetByte());
                break;
            case 10:
                SetValue(Convert.ToChar(((ConvertibleNumber)source).GetEnum()));
                break;
            case 14:
                SetValue((char)((NativeUIntValue)source).GetUIntPtr());
                break;
            case 15:
                // A float cast drops the fraction, so 65.9f becomes 'A'.
                SetValue((char)((FloatHolder)source).GetSingle());
                break;
            case 17:
                SetValue((char)((ULongValue)source).GetUInt64());
                break;
            case 18:
                SetValue((char)((CharValue2)source).GetChar());
                break;
            case 19:
                SetValue(Convert.ToChar(((ByteHolder)source).GetFlag()));
                break;
            case 20:
                SetValue((char)((Int16Variant)source).GetInt16());
                break;
            case 21:
                // An explicit decimal-to-char conversion throws OverflowException when the value
                // lies outside the char range.
                SetValue((char)((DecimalHolder)source).GetDecimal());
                break;
            case 22:
                SetValue((char)((NativeIntVariant)source).GetHandle());
                break;
            case 23:
                SetValue((char)((DateTimeValue)source).GetInt32());
                break;
            case 26:
                SetValue((char)((Int64Value2)source).GetInt64());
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
            // The kinds listed here, and any unknown kind, are rejected rather than converted.
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override Variant Clone()
    {
        // Builds a fresh instance with the same char and target type; the kind comes from the
        // constructor, so it needs no copying.
        var copy = new CharValue();
        copy.SetValue(value);
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
/// <summary>
/// Variant of kind 13 that names one element of an Array by its index vector; reads and writes go
/// straight to that array.
/// </summary>
internal sealed class ArrayElement : TypedEntry
{
    private System.Array array;

    /// <summary>
    /// One index per array dimension. Array.GetValue and SetValue throw if its length differs from
    /// the array's rank or if an index is out of range.
    /// </summary>
    private int[] indices;

    public ArrayElement() : base(13)
    {
    }

    public Array GetArray()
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
    /// Reads the live element, so a change made to the array through any other reference shows up
    /// here.
    /// </summary>
    [SpecialName]
    public override object GetValue() => GetArray().GetValue(GetIndices());

    /// <summary>
    /// Writes into the shared array; Array.SetValue throws when value cannot be stored as the
    /// array's element type.
    /// </summary>
    [SpecialName]
    public override void SetValue(object value) => GetArray().SetValue(value, GetIndices());

    public override Variant Clone()
    {
        // The copy shares both the array and the same indices array object, so changing an entry
        // of one index array moves both elements.
        var copy = new ArrayElement();
        copy.SetArray(GetArray());
        copy.SetIndices(GetIndices());
        // Both the TypedEntry entry target type and the Variant target type are carried over.
        copy.SetEntryTargetType(base.GetEntryTargetType());
        copy.SetTargetType(GetTargetType());
        return copy;
    }

    public override Variant CopyFrom(Variant source)
    {
        // As in CharValue, the target type is copied before the kind check, so a rejected source
        // still changes it.
        this.SetTargetType(source.GetTargetType());
        if (source.GetKind() != 13)
            throw new ArgumentOutOfRangeException();
        var other = (ArrayElement)source;
        this.SetArray(other.GetArray());
        this.SetIndices(other.GetIndices());
        base.SetEntryTargetType(other.GetEntryTargetType());
        return this;
    }

    /// <summary>
    /// Equal only when both refer to the very same array instance and IndexArrays.AreEqual accepts the two index
    /// arrays. The cast throws if entry is another TypedEntry type.
    /// </summary>
    public override bool IsCompatibleWith(TypedEntry entry)
    {
        var other = (ArrayElement)entry;
        return this.GetArray() == other.GetArray() && IndexArrays.AreEqual(GetIndices(), other.GetIndices());
    }
}

/// <summary>
/// Records a flag word and splits it into two named fields.
/// </summary>
public sealed class BitPairWriter : FlagsParserBase
{
    public override void ApplyFlags(int value)
    {
        // The raw word is kept in flags before the fields are derived from it.
        flags = value;
        // Bit 0 alone; for example, value 5 (binary 101) stores 1.
        flagValues[StringResources.GetString(1601138688)] = value & 1;
        // Shift binds tighter than &, so this is bits 1 and 2 read as a number from 0 to 3. For
        // value 5, 5 >> 1 = 2 and 2 & 3 = 2; bits above bit 2 are dropped.
        flagValues[StringResources.GetString(1601138707)] = value >> 1 & 3;
        // Prints only when the parser's static Verbose switch is on.
        if (StreamParser.Verbose)
            Console.WriteLine(string.Concat(flagValues));
    }
}

/// <summary>
/// Static facade over NativeMethods that turns handle objects into raw pointers. Methods taking
/// handles validate them first, so a null or disposed handle throws in managed code before anything
/// native runs.
/// </summary>
public static class NativeWrapper
{
    /// <summary>
    /// Used only to encode file names in the two file stream factories; SetEncoding restores UTF-8
    /// when given null.
    /// </summary>
    private static Encoding encoding = Encoding.UTF8;

    /// <summary>
    /// The native result is wrapped without a zero check, whereas CreateImage returns null for a
    /// zero pointer.
    /// </summary>
    public static SafeNativeHandle CreateCompressor(ImageType format) => new SafeNativeHandle(NativeMethods.CreateCompressor(format));

    public static bool StartCompress(SafeNativeHandle context, ImageHandle image, DecoderContext stream)
    {
        // All null checks run before any disposal check, so a missing argument is reported as
        // ArgumentNullException even when another argument is disposed.
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601111021));
        if (image == null)
            throw new ArgumentNullException(StringResources.GetString(1601111034));
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110983));
        context.ThrowIfDisposed();
        image.ThrowIfDisposed();
        stream.ThrowIfDisposed();
        return NativeMethods.StartCompress(context.GetHandle(), image.GetHandle(), stream.GetHandle());
    }

    public static bool Encode(SafeNativeHandle context, DecoderContext stream)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110988));
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601111001));
        context.ThrowIfDisposed();
        stream.ThrowIfDisposed();
        return NativeMethods.Encode(context.GetHandle(), stream.GetHandle());
    }

    public static bool EndCompress(SafeNativeHandle context, DecoderContext stream)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110566));
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110579));
        context.ThrowIfDisposed();
        stream.ThrowIfDisposed();
        return NativeMethods.EndCompress(context.GetHandle(), stream.GetHandle());
    }

    public static void SetDefaultEncoderParameters(NativeSettingsHandle settings)
    {
        if (settings == null)
            throw new ArgumentNullException(StringResources.GetString(1601110584));
        settings.ThrowIfDisposed();
        NativeMethods.SetDefaultEncoderParameters(settings.GetHandle());
    }

    public static bool SetupEncoder(SafeNativeHandle context, NativeSettingsHandle settings, ImageHandle image)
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

    public static SafeNativeHandle CreateDecompressor(ImageType format) => new SafeNativeHandle(NativeMethods.CreateDecompressor(format));

    public static bool Decode(SafeNativeHandle context, DecoderContext stream, ImageHandle image)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110628));
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110641));
        if (image == null)
            throw new ArgumentNullException(StringResources.GetString(1601110654));
        context.ThrowIfDisposed();
        stream.ThrowIfDisposed();
        image.ThrowIfDisposed();
        return NativeMethods.Decode(context.GetHandle(), stream.GetHandle(), image.GetHandle());
    }

    public static bool EndDecompress(SafeNativeHandle context, DecoderContext stream)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110603));
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110608));
        context.ThrowIfDisposed();
        stream.ThrowIfDisposed();
        return NativeMethods.EndDecompress(context.GetHandle(), stream.GetHandle());
    }

    public static bool ReadHeader(DecoderContext stream, SafeNativeHandle context, out ImageHandle image)
    {
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110621));
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110698));
        stream.ThrowIfDisposed();
        context.ThrowIfDisposed();
        // The native call fills handle, which is wrapped only when the header was read; image is
        // therefore null whenever false is returned.
        var found = NativeMethods.ReadHeader(stream.GetHandle(), context.GetHandle(), out var handle);
        image = found ? new ImageHandle(handle) : null;
        return found;
    }

    public static bool SetDecodeArea(SafeNativeHandle context, ImageHandle image, uint x0, uint y0, uint x1, uint y1)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110711));
        if (image == null)
            throw new ArgumentNullException(StringResources.GetString(1601110716));
        context.ThrowIfDisposed();
        image.ThrowIfDisposed();
        // The four coordinates are passed on with no managed range or ordering checks.
        return NativeMethods.SetDecodeArea(context.GetHandle(), image.GetHandle(), x0, y0, x1, y1);
    }

    /// <summary>
    /// Takes NativeSettings, not the NativeSettingsHandle used by the encoder-side calls.
    /// </summary>
    public static void SetDefaultDecoderParameters(NativeSettings settings)
    {
        if (settings == null)
            throw new ArgumentNullException(StringResources.GetString(1601110665));
        settings.ThrowIfDisposed();
        NativeMethods.SetDefaultDecoderParameters(settings.GetHandle());
    }

    public static bool SetupDecoder(SafeNativeHandle context, NativeSettings settings)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110678));
        if (settings == null)
            throw new ArgumentNullException(StringResources.GetString(1601110755));
        context.ThrowIfDisposed();
        settings.ThrowIfDisposed();
        return NativeMethods.SetupDecoder(context.GetHandle(), settings.GetHandle());
    }

    public static bool SetThreads(SafeNativeHandle context, int threads)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110760));
        context.ThrowIfDisposed();
        // threads is passed on without a range check.
        return NativeMethods.SetThreads(context.GetHandle(), threads);
    }

    public static bool WriteTile(SafeNativeHandle context, int tileIndex, byte[] data, uint length, DecoderContext stream)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110773));
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110722));
        context.ThrowIfDisposed();
        stream.ThrowIfDisposed();
        // tileIndex is cast to uint, so a negative index wraps; for example, -1 becomes
        // 4294967295. data is not null-checked, and length is passed as given rather than taken
        // from data.Length.
        return NativeMethods.WriteTile(context.GetHandle(), (uint) tileIndex, data, length, stream.GetHandle());
    }

    public static string GetVersion() => NativeString.Read(NativeMethods.GetVersion(), true);

    public static string GetLibraryVersion() => NativeString.Read(NativeMethods.GetLibraryVersion(), true);

    public static Encoding GetEncoding() => NativeWrapper.encoding;

    public static void SetEncoding(Encoding value) => NativeWrapper.encoding = value ?? Encoding.UTF8;

    public static void SetInfoHandler(SafeNativeHandle context, DelegatePointer<MessageCallback> callback, nint userData)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110735));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110740));
        context.ThrowIfDisposed();
        // Only the callback's function pointer crosses to native code; userData is passed through
        // unchanged.
        NativeMethods.SetInfoHandler(context.GetHandle(), callback.FunctionPointer(), userData);
    }

    public static void SetErrorHandler(SafeNativeHandle context, DelegatePointer<MessageCallback> callback, nint userData)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110305));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110318));
        context.ThrowIfDisposed();
        NativeMethods.SetErrorHandler(context.GetHandle(), callback.FunctionPointer(), userData);
    }

    public static void SetWarningHandler(SafeNativeHandle context, DelegatePointer<MessageCallback> callback, nint userData)
    {
        if (context == null)
            throw new ArgumentNullException(StringResources.GetString(1601110331));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110272));
        context.ThrowIfDisposed();
        NativeMethods.SetWarningHandler(context.GetHandle(), callback.FunctionPointer(), userData);
    }

    public static ImageHandle CreateImage(uint count, NativeHandle[] handles, FrameInfo colorSpace)
    {
        if (handles == null)
            throw new ArgumentNullException(StringResources.GetString(1601110285));
        // Every handle is checked for disposal before any pointer is gathered, so one disposed
        // entry stops the call before native code runs.
        foreach (var t in handles)
            t.ThrowIfDisposed();
        var pointers = handles.Select(t => t.GetHandle()).ToArray();
        // count and the pointer array length are passed separately, and nothing here checks that
        // they agree.
        var image = NativeMethods.CreateImage(count, pointers, (uint) pointers.Length, colorSpace);
        // A zero pointer from native code means no image and is reported as null rather than as a
        // wrapped empty handle.
        return image == IntPtr.Zero ? null : new ImageHandle(image);
    }

    /// <summary>
    /// Same rules as CreateImage, but it goes through a different native entry point.
    /// </summary>
    public static ImageHandle CreateTileImage(uint count, NativeHandle[] handles, FrameInfo colorSpace)
    {
        if (handles == null)
            throw new ArgumentNullException(StringResources.GetString(1601110298));
        foreach (var t in handles)
            t.ThrowIfDisposed();
        var pointers = handles.Select(t => t.GetHandle()).ToArray();
        var image = NativeMethods.CreateTileImage(count, pointers, (uint) pointers.Length, colorSpace);
        return image == IntPtr.Zero ? null : new ImageHandle(image);
    }

    /// <summary>
    /// Returns a bare pointer with no wrapper, so nothing releases it automatically; FreeImageData
    /// takes such a pointer back.
    /// </summary>
    public static nint AllocImageData(long size) => NativeMethods.AllocImageData(size);

    public static void FreeImageData(nint data) => NativeMethods.FreeImageData(data);

    public static bool SetMct(NativeSettingsHandle settings, float[] rowOffsets, int[] columnOffsets, uint size)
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
        // The native call receives size, not the array lengths, so shorter arrays must not reach it.
        if (rowOffsets.Length < size * size)
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110342), StringResources.GetString(1601110355));
        if (columnOffsets.Length < size)
            throw new ArgumentOutOfRangeException(StringResources.GetString(1601110431), StringResources.GetString(1601110500));
        return NativeMethods.SetMct(settings.GetHandle(), rowOffsets, columnOffsets, size);
    }

    public static DecoderContext CreateDefaultStream(bool input) => new DecoderContext(NativeMethods.CreateDefaultStream(input));

    /// <summary>
    /// bufferSize and input go straight to native code, and the returned pointer is wrapped without
    /// a zero check.
    /// </summary>
    public static DecoderContext CreateStream(ulong bufferSize, bool input) => new DecoderContext(NativeMethods.CreateStream(bufferSize, input));

    public static void SetReadFunction(DecoderContext stream, DelegatePointer<ReadCallback> callback)
    {
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110492));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110057));
        stream.ThrowIfDisposed();
        NativeMethods.SetStreamReadFunction(stream.GetHandle(), callback.FunctionPointer());
    }

    public static void SetWriteFunction(DecoderContext stream, DelegatePointer<WriteCallback> callback)
    {
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110070));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110019));
        stream.ThrowIfDisposed();
        NativeMethods.SetStreamWriteFunction(stream.GetHandle(), callback.FunctionPointer());
    }

    public static void SetSkipFunction(DecoderContext stream, DelegatePointer<SkipCallback> callback)
    {
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110024));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110037));
        stream.ThrowIfDisposed();
        NativeMethods.SetStreamSkipFunction(stream.GetHandle(), callback.FunctionPointer());
    }

    public static void SetSeekFunction(DecoderContext stream, DelegatePointer<SeekCallback> callback)
    {
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110114));
        if (callback == null)
            throw new ArgumentNullException(StringResources.GetString(1601110127));
        stream.ThrowIfDisposed();
        NativeMethods.SetStreamSeekFunction(stream.GetHandle(), callback.FunctionPointer());
    }

    public static void SetUserData(DecoderContext stream, nint userData, DelegatePointer<FreeUserDataCallback> callback)
    {
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110132));
        stream.ThrowIfDisposed();
        // The free callback is optional, and null sends a zero pointer; userData is passed as
        // given either way.
        var pointer = callback == null ? IntPtr.Zero : callback.FunctionPointer();
        NativeMethods.SetStreamUserData(stream.GetHandle(), userData, pointer);
    }

    public static void SetUserDataLength(DecoderContext stream, int length)
    {
        if (stream == null)
            throw new ArgumentNullException(StringResources.GetString(1601110081));
        stream.ThrowIfDisposed();
        // length is widened to ulong, so a negative value sign-extends; for example, -1 becomes
        // 18446744073709551615.
        NativeMethods.SetStreamUserDataLength(stream.GetHandle(), (ulong) length);
    }

    public static DecoderContext CreateDefaultFileStream(string fileName, bool mustExist)
    {
        if (fileName == null)
            throw new ArgumentNullException(StringResources.GetString(1601110094));
        // Existence is checked in managed code only when mustExist is set, which raises
        // FileNotFoundException with the file name before any native call.
        if (mustExist && !File.Exists(fileName))
            throw new FileNotFoundException(StringResources.GetString(1601110107), fileName);
        // The name is sent as bytes in the current encoding, with an explicit byte count and no
        // terminator. For example, "ä.bin" has 5 chars but 6 UTF-8 bytes, so 6 is passed.
        var bytes = GetEncoding().GetBytes(fileName);
        return new DecoderContext(NativeMethods.CreateDefaultFileStream(bytes, (uint) bytes.Length, mustExist));
    }

    public static DecoderContext CreateFileStream(string fileName, ulong size, bool mustExist)
    {
        if (fileName == null)
            throw new ArgumentNullException(StringResources.GetString(1601110150));
        if (mustExist && !File.Exists(fileName))
            throw new FileNotFoundException(StringResources.GetString(1601110107), fileName);
        // Same file name handling as CreateDefaultFileStream, with size passed through unchanged.
        var bytes = GetEncoding().GetBytes(fileName);
        return new DecoderContext(NativeMethods.CreateFileStream(bytes, (uint) bytes.Length, size, mustExist));
    }

    /// <summary>
    /// Pure pass-through; each call queries native code again, and nothing is cached here.
    /// </summary>
    public static bool HasThreadSupport() => NativeMethods.HasThreadSupport();

    public static int GetCpuCount() => NativeMethods.GetCpuCount();
}
