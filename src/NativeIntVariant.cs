/// <summary>
/// Variant of kind 22 that stores a native-sized integer handle. Clone and CopyFrom carry the
/// target type along with the value. CopyFrom accepts several other variant kinds by converting
/// their value to nint, and throws for kinds it cannot convert.
/// </summary>
internal sealed class NativeIntVariant : Variant
{
    private nint handle;

    public NativeIntVariant() : base(22)
    {
    }

    public nint GetHandle()
    {
        return handle;
    }

    public void SetHandle(nint value)
    {
        handle = value;
    }

    public override Variant Clone()
    {
        NativeIntVariant clone = new NativeIntVariant();
        clone.SetHandle(handle);
        clone.SetTargetType(GetTargetType());
        return clone;
    }

    public override object GetValue()
    {
        return GetHandle();
    }

    public override void SetValue(object value)
    {
        SetHandle((nint)value);
    }

    public override Variant CopyFrom(Variant source)
    {
        // The target type is copied before the kind switch, so an unsupported source still leaves
        // this target type changed when the exception is thrown.
        SetTargetType(source.GetTargetType());
        switch (source.GetKind())
        {
            case 22:
                SetHandle(((NativeIntVariant)source).GetHandle());
                break;
            case 23:
                SetHandle((nint)(int)((DateTimeValue)source).GetInt32());
                break;
            case 20:
                SetHandle((nint)(int)((Int16Variant)source).GetInt16());
                break;
            case 15:
                // The float-to-nint conversion drops the fraction, so 3.9f becomes 3 and -3.9f
                // becomes -3.
                SetHandle((nint)((FloatHolder)source).GetSingle());
                break;
            case 18:
                SetHandle((nint)(int)((CharValue2)source).GetChar());
                break;
            case 9:
                SetHandle((nint)(int)((ByteVariant)source).GetByte());
                break;
            case 21:
                // The decimal-to-long cast drops the fraction and throws OverflowException when
                // the value is outside the long range.
                SetHandle((nint)(long)((DecimalHolder)source).GetDecimal());
                break;
            case 26:
                SetHandle((nint)((Int64Value2)source).GetInt64());
                break;
            case 17:
                // In the default unchecked context, values above long.MaxValue wrap to negative
                // numbers, so ulong.MaxValue becomes -1.
                SetHandle((nint)(long)((ULongValue)source).GetUInt64());
                break;
            case 7:
                SetHandle((nint)((ValueNode)source).GetObject());
                break;
            case 24:
                SetHandle((nint)(long)((BooleanHolder)source).GetDouble());
                break;
            case 10:
                SetHandle(new System.IntPtr(System.Convert.ToInt64(((ConvertibleNumber)source).GetEnum())));
                break;
            case 11:
                SetHandle((nint)(long)((Int64Value)source).GetInt64());
                break;
            case 12:
                {
                    ValueHolder holder = (ValueHolder)source;
                    SetHandle(holder.GetIntPtr());
                    break;
                }
            case 8:
            case 13:
            case 14:
            case 16:
            case 19:
            case 25:
            default:
                // Kinds 8, 13, 14, 16, 19 and 25, and any other kind not listed above, have no
                // conversion here.
                throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
