/*
 * A Variant of kind 14 that holds a UIntPtr. CopyFrom takes the value from a fixed set of other
 * variant kinds by casting each source's value, and Clone produces a new instance with the same
 * value and target type.
 */
using System;

internal sealed class NativeUIntValue : Variant
{
    private UIntPtr value;

    public NativeUIntValue() : base(14)
    {
    }

    public UIntPtr GetUIntPtr()
    {
        return this.value;
    }

    public void SetValue(UIntPtr value)
    {
        this.value = value;
    }

    public override Variant Clone()
    {
        NativeUIntValue copy = new NativeUIntValue();
        copy.SetValue(this.value);
        copy.SetTargetType(this.GetTargetType());
        return copy;
    }

    public override object GetValue()
    {
        return this.GetUIntPtr();
    }

    /// <summary>
    /// Unboxes, so an object that is not a boxed UIntPtr throws InvalidCastException.
    /// </summary>
    public override void SetValue(object value)
    {
        this.SetValue((UIntPtr)value);
    }

    public override Variant CopyFrom(Variant source)
    {
        // The target type is copied before the kind is checked, so an unsupported kind throws
        // after already changing it.
        this.SetTargetType(source.GetTargetType());
        switch (source.GetKind())
        {
        default:
            // Any kind not listed below throws ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException();
        case 15:
            // The float is cast to ulong first, which drops the fraction: 3.9 becomes 3.
            this.SetValue((UIntPtr)((ulong)((FloatHolder)source).GetSingle()));
            break;
        case 9:
            this.SetValue((UIntPtr)((uint)((ByteVariant)source).GetByte()));
            break;
        case 21:
            this.SetValue((UIntPtr)((DecimalHolder)source).GetDecimal());
            break;
        case 26:
            this.SetValue((UIntPtr)((ulong)((Int64Value2)source).GetInt64()));
            break;
        case 17:
            this.SetValue((UIntPtr)((ULongValue)source).GetUInt64());
            break;
        case 7:
            this.SetValue((UIntPtr)((ValueNode)source).GetObject());
            break;
        case 24:
            this.SetValue((UIntPtr)((ulong)((BooleanHolder)source).GetDouble()));
            break;
        case 10:
            this.SetValue(new UIntPtr(Convert.ToUInt64(((ConvertibleNumber)source).GetEnum())));
            break;
        case 11:
            this.SetValue((UIntPtr)((ulong)((Int64Value)source).GetInt64()));
            break;
        case 14:
            // Same kind: the value is taken as it is.
            this.SetValue(((NativeUIntValue)source).GetUIntPtr());
            break;
        case 23:
            this.SetValue((UIntPtr)((uint)((DateTimeValue)source).GetInt32()));
            break;
        }
        return this;
    }
}
