using System;

internal sealed class NativeUIntValue : Variant
{
    private UIntPtr value;

    public NativeUIntValue() : base(14)
    {
    }

    public new UIntPtr GetKind()
    {
        return this.value;
    }

    public void SetValue(UIntPtr a)
    {
        this.value = a;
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
        return this.GetKind();
    }

    public override void SetValue(object a)
    {
        this.SetValue((UIntPtr)a);
    }

    public override Variant CopyFrom(Variant a)
    {
        this.SetTargetType(a.GetTargetType());
        // The numeric source kind selects which holder type the cast expects; a kind not listed
        // throws.
        switch (a.GetKind())
        {
        default:
            throw new ArgumentOutOfRangeException();
        case 15:
            this.SetValue((UIntPtr)((ulong)((FloatHolder)a).GetKind()));
            break;
        case 9:
            this.SetValue((UIntPtr)((uint)((ByteVariant)a).GetKind()));
            break;
        case 21:
            this.SetValue((UIntPtr)((DecimalHolder)a).GetKind());
            break;
        case 26:
            this.SetValue((UIntPtr)((ulong)((Int64Value2)a).GetKind()));
            break;
        case 17:
            this.SetValue((UIntPtr)((ULongValue)a).GetKind());
            break;
        case 7:
            this.SetValue((UIntPtr)((ValueNode)a).GetKind());
            break;
        case 24:
            this.SetValue((UIntPtr)((ulong)((BooleanHolder)a).GetKind()));
            break;
        case 10:
            // Convert.ToUInt64 throws on negative or too-large values instead of wrapping.
            this.SetValue(new UIntPtr(Convert.ToUInt64(((ConvertibleNumber)a).GetKind())));
            break;
        case 11:
            // The cast to ulong is unchecked by default, so a negative value wraps to a large
            // pointer value.
            this.SetValue((UIntPtr)((ulong)((Int64Value)a).GetKind()));
            break;
        case 14:
            this.SetValue(((NativeUIntValue)a).GetKind());
            break;
        case 23:
            this.SetValue((UIntPtr)((uint)((DateTimeValue)a).GetKind()));
            break;
        }
        return this;
    }
}
