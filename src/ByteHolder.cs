internal sealed class ByteHolder : Variant
{
    private bool flag;

    public ByteHolder() : base(19)
    {
    }

    public bool GetKind()
    {
        return this.flag;
    }

    public void SetFlag(bool value)
    {
        this.flag = value;
    }

    public override object GetValue()
    {
        return this.GetKind();
    }

    public override void SetValue(object value)
    {
        this.SetFlag(System.Convert.ToBoolean(value));
    }

    public override Variant CopyFrom(Variant other)
    {
        this.SetTargetType(other.GetTargetType());

        switch (other.GetKind())
        {
            case 19:
                this.SetFlag(((ByteHolder)other).GetKind());
                break;
            case 15:
                this.SetFlag(System.Convert.ToBoolean(((FloatHolder)other).GetKind()));
                break;
            case 26:
                this.SetFlag(System.Convert.ToBoolean(((Int64Value2)other).GetKind()));
                break;
            case 20:
                this.SetFlag(System.Convert.ToBoolean(((Int16Variant)other).GetKind()));
                break;
            case 21:
                this.SetFlag(System.Convert.ToBoolean(((DecimalHolder)other).GetKind()));
                break;
            case 17:
                this.SetFlag(System.Convert.ToBoolean(((ULongValue)other).GetKind()));
                break;
            case 9:
                this.SetFlag(System.Convert.ToBoolean(((ByteVariant)other).GetKind()));
                break;
            case 22:
                this.SetFlag(System.Convert.ToBoolean((object)((NativeIntVariant)other).GetKind()));
                break;
            case 14:
                this.SetFlag(System.Convert.ToBoolean((object)((NativeUIntValue)other).GetKind()));
                break;
            case 7:
                this.SetFlag(System.Convert.ToBoolean(((ValueNode)other).GetKind()));
                break;
            case 18:
                this.SetFlag(System.Convert.ToBoolean(((CharValue2)other).GetKind()));
                break;
            case 23:
                this.SetFlag(System.Convert.ToBoolean(((DateTimeValue)other).GetKind()));
                break;
            case 10:
                this.SetFlag(System.Convert.ToBoolean((object)((ConvertibleNumber)other).GetKind()));
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }

    public override Variant Clone()
    {
        ByteHolder copy = new ByteHolder();
        copy.SetFlag(this.flag);
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
