/*
 * Holds a value-wrapper hierarchy and image decoders. Variant.CreateFor maps a value and its type,
 * through TypeHelper's kind code, to a wrapper subclass and stores the value in it, and
 * ArrayElement2 reads and writes one array slot. PnmCodec decodes Netpbm (P1 to P6) bytes into a
 * blue-green-red-pad buffer, then copies the rows in parallel into an opaque 32-bit Bitmap; it can
 * also prefix raw pixels with a text header. ImageFileReader hands a whole file to a StreamParser
 * and turns one page's packed one-bit rows into a 1bpp Bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

abstract class Variant
{
    /// <summary>
    /// Fixed at construction and reported by GetKind; CopyFrom implementations compare it to decide
    /// what a source is.
    /// </summary>
    readonly int kind;
    Type targetType;

    public abstract object GetValue();

    public abstract void SetValue(object value);

    public abstract Variant Clone();

    public abstract Variant CopyFrom( Variant source );

    protected Variant( int kind )
    {
        this.kind = kind;
    }

    /// <summary>
    /// An existing Variant is returned itself, not copied. An explicit type wins over the value's
    /// runtime type, which is used only when type is null. With both null the result is a bare
    /// ValueNode with no target type.
    /// </summary>
    public static Variant CreateFor(object value, Type type)
    {
        if (value is Variant existing) {
            return existing;
        }
        if (type == null) {
            if (value != null) {
                type = value.GetType( );
            } else {
                return new ValueNode( );
            }
        }
        type = TypeHelper.NormalizeType( type );
        Variant result;
        // Each kind code of the normalized type selects a wrapper class; codes not listed fall
        // back to ValueNode.
        switch ( TypeHelper.GetKindCode( type ) ) {
            case 0:
                result = new ValueNode( );
                result.SetTargetType( type );
                break;
            case 2:
                result = new BooleanValue( );
                break;
            case 5:
                result = new ArrayValue( );
                break;
            case 7:
                result = new ValueNode( );
                // The value's runtime type is kept as target type only when it differs from
                // TypeHelper.g; a null value leaves it unset.
                if ( value != null && value.GetType( ) != TypeHelper.g) {
                    result.SetTargetType( value.GetType( ) );
                }
                break;
            case 9:
                result = new ByteVariant( );
                break;
            case 10:
                // Enum.ToObject and the cast to Enum need type to be an enum type. A null value
                // becomes that enum's zero value. This branch returns at once, so the final
                // SetValue is skipped.
                object enumValue;
                if ( value == null ) {
                    enumValue = Activator.CreateInstance( type );
                } else {
                    enumValue = Enum.ToObject( type, value );
                }
                return new ConvertibleNumber( ( Enum ) enumValue );
            case 11:
                result = new Int64Value( );
                break;
            case 14:
                result = new NativeUIntValue( );
                break;
            case 15:
                result = new FloatHolder( );
                break;
            case 17:
                result = new ULongValue( );
                break;
            case 18:
                result = new CharValue2( );
                break;
            case 19:
                result = new ByteHolder( );
                break;
            case 20:
                result = new Int16Variant( );
                break;
            case 21:
                result = new DecimalHolder( );
                break;
            case 22:
                result = new NativeIntVariant( );
                break;
            case 23:
                result = new DateTimeValue( );
                break;
            case 24:
                result = new BooleanHolder( );
                break;
            case 25:
                // A null value is replaced by the type's default instance, except for
                // TypeHelper.k, which stays null. A value of another type goes through
                // Convert.ChangeType; if that throws, the error is swallowed and the unconverted
                // value is wrapped. Like the enum case, this returns before SetValue.
                if ( value == null ) {
                    if ( type != TypeHelper.k ) {
                        value = Activator.CreateInstance( type );
                    }
                } else if ( value.GetType( ) != type ) {
                    try {
                        value = Convert.ChangeType( value, type );
                    } catch {
                    }
                }
                return new ConvertibleValue( value );
            case 26:
                result = new Int64Value2( );
                break;
            case 4:
                result = new CharValue( );
                break;
            default:
                result = new ValueNode( );
                break;
        }
        // A null value leaves the new wrapper in its initial state instead of storing null into
        // it.
        if ( value != null ) {
            result.SetValue( value );
        }
        return result;
    }

    public int GetKind()
    {
        return this.kind;
    }

    public Type GetTargetType()
    {
        return this.targetType;
    }

    public void SetTargetType( Type type )
    {
        this.targetType = type;
    }
}

/// <summary>
/// Points at one slot of an array by reference and index, so GetValue and SetValue act directly on
/// the array's current contents.
/// </summary>
sealed class ArrayElement2 : TypedEntry
{
    Array array;
    long index;

    public ArrayElement2() : base( 1 )
    {
    }

    public Array GetArray()
    {
        return array;
    }

    public void SetArray( Array value )
    {
        array = value;
    }

    public long GetIndex()
    {
        return index;
    }

    public void SetIndex( long value )
    {
        index = value;
    }

    public override object GetValue()
    {
        // Array.GetValue with a long index works only on one-dimensional arrays and throws when
        // the index is outside the array's bounds.
        return array.GetValue( index );
    }

    public override void SetValue( object value )
    {
        array.SetValue( value, index );
    }

    public override Variant CopyFrom( Variant source )
    {
        // The target type is copied before the kind check, so it has already changed by the time a
        // source of another kind throws ArgumentOutOfRangeException. A kind-1 source that is not
        // an ArrayElement2 makes the cast throw InvalidCastException.
        this.SetTargetType( source.GetTargetType( ) );
        if ( source.GetKind( ) == 1 ) {
            ArrayElement2 other = ( ArrayElement2 ) source;
            this.SetArray( other.GetArray( ) );
            this.SetIndex( other.GetIndex( ) );
            this.SetEntryTargetType( other.GetEntryTargetType( ) );
        } else {
            throw new ArgumentOutOfRangeException( );
        }
        return this;
    }

    public override Variant Clone()
    {
        // The copy is shallow: the clone shares the same array object, so SetValue on either one
        // writes the same slot.
        ArrayElement2 copy = new ArrayElement2( );
        copy.SetArray( array );
        copy.SetIndex( index );
        copy.SetEntryTargetType( base.GetEntryTargetType( ) );
        copy.SetTargetType( this.GetTargetType( ) );
        return copy;
    }

    public override bool IsCompatibleWith( TypedEntry entry )
    {
        // Matches only the same index into the very same array object, because == on Array
        // compares references; two arrays with equal contents do not match. Any entry that is not
        // an ArrayElement2 makes the cast throw.
        ArrayElement2 target = ( ArrayElement2 ) entry;
        return GetIndex( ) == target.GetIndex( ) && GetArray( ) == target.GetArray( );
    }
}

sealed class PnmCodec
{
    internal static byte[] PrependPnmHeader( byte[] inp, int width, int height )
    {
        // Picks a header template from how the data length relates to width*height: 3 bytes per
        // pixel, 1 byte per pixel, or 2, 4 or 8 pixels per byte. A later match overwrites an
        // earlier one. E.g. width 4 and height 2 (8 pixels) with 1 byte matches only the
        // eight-per-byte case. No match throws ArgumentNullException.
        string signature = string.Empty;
        if ( inp.Length == width * height * 3 ) {
            signature = string.Format( StringResources.GetString(1601128612), width, height );
        }
        if ( inp.Length == width * height ) {
            signature = string.Format( StringResources.GetString(1601128587), width, height );
        }
        if ( 2 * inp.Length == width * height ) {
            signature = string.Format( StringResources.GetString(1601128645), width, height );
        }
        if ( 4 * inp.Length == width * height ) {
            signature = string.Format( StringResources.GetString(1601128664), width, height );
        }
        if ( 8 * inp.Length == width * height ) {
            signature = string.Format( StringResources.GetString(1601128682), width, height );
        }
        if ( string.IsNullOrEmpty( signature ) ) {
            throw new ArgumentNullException( StringResources.GetString(1601128969) );
        }
        int pos = 0;
        var buffer = new byte[inp.Length + signature.Length];
        // Each header character becomes one byte (the char's low 8 bits), and the pixel bytes
        // follow unchanged.
        for ( int i = 0; i < signature.Length; i++ ) {
            char c = signature[i];
            buffer[pos] = ( byte ) c;
            pos++;
        }
        Buffer.BlockCopy( inp, 0, buffer, pos, inp.Length );
        return buffer;
    }

    internal static byte[] PrependPbmHeader( byte[] inp, int width, int height )
    {
        // Always uses the template that PrependPnmHeader picks for eight pixels per byte, whatever
        // the data length.
        var signature = string.Format( StringResources.GetString(1601128682), width, height );
        var buffer = new byte[inp.Length + signature.Length];
        int pos = 0;
        for ( int i = 0; i < signature.Length; i++ ) {
            char c = signature[i];
            buffer[pos] = ( byte ) c;
            pos++;
        }
        Buffer.BlockCopy( inp, 0, buffer, pos, inp.Length );
        return buffer;
    }

    internal static void WritePnmFile( string name, byte[] rgb, int width, int height )
    {
        try {
            // These divisions throw DivideByZeroException when width, height or the data length is
            // zero, before any file is created.
            int depthIndex = rgb.Length / width / height;
            int primarySurfaceIndex = width * height / rgb.Length;
            var signature = string.Format( StringResources.GetString(1601128682), width, height );
            var buffer = new byte[rgb.Length + signature.Length];
            int pos = 0;
            for ( int i = 0; i < signature.Length; i++ ) {
                char c = signature[i];
                buffer[pos] = ( byte ) c;
                pos++;
            }
            Buffer.BlockCopy( rgb, 0, buffer, pos, rgb.Length );
            // FileMode.Create replaces any existing file of that name.
            using ( FileStream stream = new FileStream( name, FileMode.Create ) ) {
                stream.Write( buffer, 0, buffer.Length );
            }
        } catch ( Exception ex ) {
            string err = ex.Message;
            throw;
        }
    }

    public static Image LoadImageFile( string fileName )
    {
        // FileShare.ReadWrite lets the file open even while another process has it open for
        // writing.
        using (FileStream s = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite )) {
            return LoadImageStream( s );
        }
    }

    public static Image LoadImageStream( Stream s )
    {
        byte[] inp = new byte[s.Length];
        s.Read( inp, 0, inp.Length );
        return DecodePnm( inp );
    }

    /// <summary>
    /// Decodes in two stages: first a text header read token by token, then pixel data decoded by
    /// type into a buffer of 4 bytes per pixel (blue, green, red, pad). Header errors throw
    /// ApplicationException. Any exception during pixel decoding, such as reading past the end of
    /// truncated data, makes the method return null instead.
    /// </summary>
    public static Image DecodePnm( byte[] inp )
    {
        int pos = 0;
        // Scratch space for tokens; each reader call fills it from index 0.
        int[] values = new int[100000];
        int width = -1;
        int height = -1;
        int numCol = -1;
        // The magic number is 'P' followed by a digit from 1 to 6. Types 1 and 4 are bitmaps with
        // no maximum-value field, so numCol is preset to 1 and only width and height are read.
        if ( inp[pos++] != 80 ) {
            throw new ApplicationException( StringResources.GetString(1601127243) );
        }
        char pnmType = ( char ) inp[pos++];
        if ( pnmType < '1' || pnmType > '6' ) {
            throw new ApplicationException( StringResources.GetString(1601127334) );
        }
        if ( pnmType == '1' || pnmType == '4' ) {
            numCol = 1;
        }
        int different;
        // Throws IndexOutOfRangeException when the input ends right after the two magic bytes.
        _ = inp[pos];
        // Header numbers fill width, then height, then numCol, however they are split across lines
        // or comments; the loop stops as soon as all three are set.
        while ( pos < inp.Length ) {
            GetValuesFromBuffer( inp, ref pos, values, out different );
            if ( different > 0 ) {
                for ( int i = 0; i < different; i++ ) {
                    if ( width == -1 ) {
                        width = values[i];
                    } else if ( height == -1 ) {
                        height = values[i];
                    } else if ( numCol == -1 ) {
                        numCol = values[i];
                    }
                }
                if ( width != -1 && height != -1 && numCol != -1 ) {
                    break;
                }
            }
        }
        if ( width <= 0 || height <= 0 || numCol <= 0 ) {
            throw new ApplicationException( StringResources.GetString(1601127302) );
        }
        // The product is computed in long, so it cannot wrap. E.g. 40000 x 20000 needs 3.2e9
        // bytes, which exceeds int.MaxValue and is refused.
        if ( ( long ) width * height * 4 > int.MaxValue ) {
            throw new ApplicationException( StringResources.GetString(1601127302) );
        }
        int pointCount = width * height;
        int bytes = pointCount * 4;
        var bitMapData = new byte[bytes];
        try {
            int count;
            int oldDifferent;
            switch ( pnmType ) {
                case '1':
                {
                    count = 0;
                    while ( pos < inp.Length ) {
                        GetOneBitValuesFromBuffer( inp, ref pos, values, out different );
                        for ( int n = 0; n < different; n++ ) {
                            if ( count >= bytes ) {
                                break;
                            }
                            // In PBM a 1 is black, so 1 becomes 0 and 0 becomes 255 in all three
                            // colour bytes.
                            byte value = values[n] == 0 ? ( byte ) 255 : ( byte ) 0;
                            bitMapData[count] = value;
                            bitMapData[count + 1] = value;
                            bitMapData[count + 2] = value;
                            count += 4;
                        }
                        if ( count >= bytes ) {
                            break;
                        }
                    }
                    break;
                }
                case '2':
                {
                    count = 0;
                    while ( pos < inp.Length ) {
                        GetValuesFromBuffer( inp, ref pos, values, out different );
                        for ( int n = 0; n < different; n++ ) {
                            if ( count >= bytes ) {
                                break;
                            }
                            // Scales to 0-255 as value*255/maxval with integer division; e.g.
                            // maxval 15 and sample 7 give 1785/15 = 119.
                            bitMapData[count] = ( byte ) ( values[n] * 255 / numCol );
                            bitMapData[count + 1] = bitMapData[count];
                            bitMapData[count + 2] = bitMapData[count];
                            count += 4;
                        }
                        if ( count >= bytes ) {
                            break;
                        }
                    }
                    break;
                }
                case '3':
                {
                    count = 0;
                    // oldDifferent counts 2, 1, 0, so the red, green and blue values of each ASCII
                    // triplet land at offsets 2, 1 and 0. count moves to the next pixel only after
                    // the third value.
                    oldDifferent = 2;
                    while ( pos < inp.Length ) {
                        GetValuesFromBuffer( inp, ref pos, values, out different );
                        for ( int n = 0; n < different; n++ ) {
                            if ( count >= bytes ) {
                                break;
                            }
                            bitMapData[count + oldDifferent] = ( byte ) ( values[n] * 255 / numCol );
                            oldDifferent--;
                            if ( oldDifferent < 0 ) {
                                count += 4;
                                oldDifferent = 2;
                            }
                        }
                        if ( count >= bytes ) {
                            break;
                        }
                    }
                    break;
                }
                case '4':
                {
                    int generateCol = 0;
                    count = 0;
                    byte value;
                    // Each byte holds eight pixels, most significant bit first. A row ends after
                    // width pixels even in the middle of a byte; the leftover bits are skipped and
                    // the next row starts on a new byte. E.g. width 10 uses all of the first byte
                    // and two bits of the second.
                    do {
                        byte val = inp[pos++];
                        for ( int n = 7; n >= 0; n-- ) {
                            value = ( val & ( 1 << n ) ) == 0 ? ( byte ) 255 : ( byte ) 0;
                            bitMapData[count++] = value;
                            bitMapData[count++] = value;
                            bitMapData[count++] = value;
                            count++;
                            if ( count >= bytes ) {
                                break;
                            }
                            generateCol++;
                            if ( generateCol >= width ) {
                                generateCol = 0;
                                break;
                            }
                        }
                    } while ( count < bytes );
                    break;
                }
                case '5':
                {
                    count = 0;
                    byte value;
                    // Below maxval 256 each sample is one byte. Below 65536 it is two bytes, and
                    // only the first is kept, which is the high-order byte in Netpbm's big-endian
                    // layout. Any larger maxval writes nothing here.
                    if ( numCol < 256 ) {
                        for ( int n = 0; n < pointCount; n++ ) {
                            value = inp[pos++];
                            bitMapData[count++] = value;
                            bitMapData[count++] = value;
                            bitMapData[count++] = value;
                            count++;
                        }
                    } else if ( numCol < 65536 ) {
                        byte va;
                        for ( int n = 0; n < pointCount; n++ ) {
                            va = inp[pos++];
                            pos++;
                            bitMapData[count++] = va;
                            bitMapData[count++] = va;
                            bitMapData[count++] = va;
                            count++;
                        }
                    }
                    break;
                }
                case '6':
                {
                    count = 0;
                    if ( numCol < 256 ) {
                        for ( int n = 0; n < pointCount; n++ ) {
                            // Netpbm stores red, green, blue, so the bytes are swapped into blue,
                            // green, red order. For two-byte samples the high byte of each
                            // (offsets 0, 2, 4) is used.
                            bitMapData[count++] = inp[pos + 2];
                            bitMapData[count++] = inp[pos + 1];
                            bitMapData[count++] = inp[pos + 0];
                            pos += 3;
                            count++;
                        }
                    } else if ( numCol < 65536 ) {
                        for ( int n = 0; n < pointCount; n++ ) {
                            bitMapData[count++] = inp[pos + 4];
                            bitMapData[count++] = inp[pos + 2];
                            bitMapData[count++] = inp[pos + 0];
                            pos += 6;
                            count++;
                        }
                    }
                    break;
                }
            }
        } catch ( Exception ex ) {
            string err = ex.Message;
            return null;
        }
        return GenerateBitmapFromInfo( bitMapData, width, height );
    }

    private static unsafe Bitmap GenerateBitmapFromInfo( byte[] bitmapInfo, int width, int height )
    {
        // Each row is one Parallel.For iteration. Rows write disjoint destination ranges and only
        // read the shared source, so the iterations do not interfere. The bits are unlocked in
        // finally even if a row copy throws.
        var item = new RowCopier();
        item.SourceData = bitmapInfo;
        var bitmap = new Bitmap( width, height, PixelFormat.Format32bppArgb );
        BitmapData bitmapData = bitmap.LockBits( new Rectangle( 0, 0, width, height ), ImageLockMode.WriteOnly,
            PixelFormat.Format32bppArgb );
        item.Stride = bitmapData.Stride;
        item.BytesPerPixel = Image.GetPixelFormatSize( bitmap.PixelFormat ) / 8;
        item.RowBytes = width * item.BytesPerPixel;
        try {
            item.DestPointer = (byte*)bitmapData.Scan0;
            System.Threading.Tasks.Parallel.For(0, height, item.CopyRow);
        }
        finally {
            bitmap.UnlockBits( bitmapData );
        }
        return bitmap;
    }

    /// <summary>
    /// Reads one token from pos up to whitespace, storing the decimal numbers it contains and
    /// returning their count in different. A '#' starts a comment: digits inside it are ignored and
    /// only CR or LF ends the token, so a comment line yields 0 values. A number that runs up to
    /// the buffer's last byte is never stored, because a number is stored only when a non-digit
    /// follows it.
    /// </summary>
    private static void GetValuesFromBuffer( byte[] buffer, ref int pos, int[] values, out int different )
    {
        byte num;
        int result = 0;
        int valuesCount = 0;
        bool isNumber = false;
        bool lineEnd = false;
        do {
            num = buffer[pos++];
            if ( num >= 48 && num <= 57 ) {
                if ( !lineEnd ) {
                    if ( isNumber ) {
                        result *= 10;
                        result += num - 48;
                    } else {
                        isNumber = true;
                        result = num - 48;
                    }
                }
            } else if ( isNumber ) {
                values[valuesCount++] = result;
                isNumber = false;
            }
            if ( ( ( num >= 9 && num <= 13 ) || 32 == num ) && ( !lineEnd || num == 10 || num == 13 ) ) {
                break;
            }
            if ( 35 == num ) {
                lineEnd = true;
            }
        } while ( pos < buffer.Length && valuesCount < values.Length );
        different = valuesCount;
    }

    /// <summary>
    /// Unlike GetValuesFromBuffer, each digit is a separate value, so "0110" yields four values.
    /// Any whitespace ends the call, so after '#' the skipping also stops at a space or tab, not
    /// only at a line end.
    /// </summary>
    private static void GetOneBitValuesFromBuffer( byte[] buffer, ref int pos, int[] values, out int different )
    {
        int valuesCount = 0;
        var lineEnd = false;
        byte num;
        do {
            num = buffer[pos++];
            if ( !lineEnd && num >= 48 && num <= 57 ) {
                values[valuesCount++] = num - 48;
            }
            if ( ( num >= 9 && num <= 13 ) || 32 == num ) {
                break;
            }
            if ( 35 == num ) {
                lineEnd = true;
            }
        } while ( pos < buffer.Length && valuesCount < values.Length );
        different = valuesCount;
    }

    internal enum GrayscaleConversion
    {
        Default,
        Mean,
        BT601,
        BT709,
        BT2100,
        Value,
        Luster,
        Lightness
    }

    /// <summary>
    /// Holds the state that CopyRow needs, because Parallel.For passes it only the row number.
    /// DestPointer must be set while the bitmap's bits are locked.
    /// </summary>
    sealed class RowCopier
    {
        internal int Stride;
        internal int RowBytes;
        internal byte[] SourceData;
        internal int BytesPerPixel;

        internal unsafe byte* DestPointer;

        internal unsafe void CopyRow( int y )
        {
            // Source rows are RowBytes apart and destination rows Stride apart. Byte 3 of each
            // pixel is forced to 0xff, so every pixel is opaque whatever the source pad byte
            // holds.
            byte* location = DestPointer + y * Stride;
            int index = y * RowBytes;
            for ( int m = 0; m < RowBytes; m += BytesPerPixel ) {
                location[ m ] = SourceData[ index + m ];
                location[ m + 1 ] = SourceData[ index + m + 1 ];
                location[ m + 2 ] = SourceData[ index + m + 2 ];
                location[ m + 3 ] = 0xff;
            }
        }
    }
}

sealed class ImageFileReader
{
    private StreamParser parser;

    public ImageFileReader( )
    {
        parser = new StreamParser( );
    }

    public void LoadFile(string path)
    {
        using ( FileStream fileStream = new FileStream( path, FileMode.Open, FileAccess.Read ) ) {
            this.LoadStream( fileStream );
        }
    }

    public void LoadStream(FileStream stream)
    {
        long length = stream.Length;
        byte[] array = new byte[length];
        stream.Read( array, 0, ( int ) length );
        this.LoadBytes( array );
    }

    public void LoadBytes(byte[] data)
    {
        parser.Parse( data, ( DecodeFlags ) 1, 0, 0 );
    }

    public Image GetPage( int page )
    {
        // Callers pass a zero-based index and the parser is asked for index + 1, so page 0 here
        // means parser page 1. A missing page, bitmap or packed data returns null.
        page++;
        BlockRecord block = parser.FindPageInformation( page );
        if ( block == null ) {
            return null;
        }
        Entry entry = block.GetBitmap( );
        if ( entry == null ) {
            return null;
        }
        byte[] array = entry.PackRows( true );
        if ( array == null ) {
            return null;
        }
        int width = ( int )entry.GetWidth( );
        int height = ( int )entry.GetHeight( );
        Bitmap bitmap = new Bitmap( width, height, PixelFormat.Format1bppIndexed );
        var bitmapData = bitmap.LockBits( new Rectangle( 0, 0, bitmap.Width, bitmap.Height ), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed );
        // Each source row takes fullBytes bytes, plus one more when width is not a multiple of 8.
        // Destination rows are Stride bytes apart, and their padding bytes stay zero.
        int fullBytes = Math.DivRem( width, 8, out int remainder );
        byte[] rows = new byte[bitmapData.Stride * height];
        int sourceIndex = 0;
        for ( int i = 0; i < height; i++ ) {
            int destIndex = i * bitmapData.Stride;
            while ( destIndex < i * bitmapData.Stride + fullBytes ) {
                rows[destIndex] = array[sourceIndex++];
                destIndex++;
            }
            if ( remainder != 0 ) {
                // Subtraction binds tighter than <<, so the shift is by 8 - remainder. This moves
                // the last byte's low remainder bits to the high end, where Format1bppIndexed
                // keeps the leftmost pixel; e.g. width 10 gives remainder 2 and a shift of 6.
                rows[destIndex] = ( byte ) ( array[sourceIndex++] << 8 - remainder );
            }
        }
        Marshal.Copy( rows, 0, bitmapData.Scan0, rows.Length );
        bitmap.UnlockBits( bitmapData );
        return bitmap;
    }
}
