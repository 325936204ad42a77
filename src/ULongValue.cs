/*
 * Holds one unsigned 64-bit value in a variant built with kind code 17, the same code CopyFrom
 * treats as another ULongValue. Values arrive either as plain objects, narrowed by runtime type,
 * or from other variants, dispatched on their kind code to the matching typed getter. Clone and
 * CopyFrom carry the target type along with the value.
 */
using System;

internal sealed class ULongValue : Variant
{
    private ulong _value;

    public ULongValue() : base(17)
    {
    }


    public ulong GetUInt64()
    {
        return this._value;
    }


    public void SetValue(ulong value)
    {
        this._value = value;
    }


    public override object GetValue()
    {
        return GetUInt64();
    }


    public override void SetValue(object value2)
    {
        // In an unchecked context, negative signed inputs wrap, so short -1 becomes
        // 18446744073709551615, and float or double inputs drop their fraction, so 3.9 becomes 3.
        if ((value2) is short)
        {
            SetValue((ulong)(short)value2);
        }
        else if ((value2) is int)
        {
            SetValue((ulong)(int)value2);
        }
        else if ((value2) is long)
        {
            SetValue((ulong)(long)value2);
        }
        else if ((value2) is float)
        {
            SetValue((ulong)(float)value2);
        }
        else if ((value2) is double)
        {
            SetValue((ulong)(double)value2);
        }
        else
        {
            // Other types go through Convert, so a string such as "42" parses, negative values
            // throw OverflowException, and a null object gives 0.
            SetValue(Convert.ToUInt64(value2));
        }
    }


    public override Variant Clone()
    {
        var box = new ULongValue();
        box.SetValue(this._value);
        box.SetTargetType(GetTargetType());

        return box;
    }


    public override Variant CopyFrom(Variant box)
    {
        // The target type is taken before the value, so when the switch throws, this instance
        // already holds the source's target type.
        this.SetTargetType(box.GetTargetType());

        // Each case casts the source to the class tied to its kind code; a source whose class
        // doesn't match its code throws InvalidCastException.
        switch (box.GetKind())
        {
            case 19:
                SetValue((ulong)Convert.ToByte(((ByteHolder)box).GetFlag()));
                break;
            case 23:
                SetValue((ulong)((DateTimeValue)box).GetInt32());
                break;
            case 20:
                SetValue((ulong)((Int16Variant)box).GetInt16());
                break;
            case 15:
                SetValue((ulong)((FloatHolder)box).GetSingle());
                break;
            case 18:
                SetValue((ulong)((CharValue2)box).GetChar());
                break;
            case 9:
                SetValue((ulong)((ByteVariant)box).GetByte());
                break;
            case 21:
                SetValue((ulong)((DecimalHolder)box).GetDecimal());
                break;
            case 26:
                SetValue((ulong)((Int64Value2)box).GetInt64());
                break;
            case 17:
                SetValue(((ULongValue)box).GetUInt64());
                break;
            case 10:
                // Boxing the enum lets Convert use its conversion to the underlying numeric value.
                SetValue(Convert.ToUInt64((object)((ConvertibleNumber)box).GetEnum()));
                break;
            case 7:
                SetValue(Convert.ToUInt64(((ValueNode)box).GetObject()));
                break;
            case 22:
                // The handle passes through long, so a negative handle wraps like the signed cases
                // above.
                SetValue((ulong)(long)((NativeIntVariant)box).GetHandle());
                break;
            case 14:
                SetValue((ulong)((NativeUIntValue)box).GetUIntPtr());
                break;
            case 24:
                SetValue((ulong)((BooleanHolder)box).GetDouble());
                break;
            case 11:
                SetValue((ulong)((Int64Value)box).GetInt64());
                break;
            case 8:
            case 12:
            case 13:
            case 16:
            case 25:
            // These codes and any unknown code are rejected outright.
            default:
                throw new ArgumentOutOfRangeException();
        }

        // Returning this lets callers chain the copy with other calls.
        return this;
    }
}
