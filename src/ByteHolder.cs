/// <summary>
/// Boolean variant of kind 19. CopyFrom turns other numeric kinds into true when they are non-zero.
/// </summary>
internal sealed class ByteHolder : Variant
{
    private bool flag;

    public ByteHolder() : base(19)
    {
    }

    public bool GetFlag()
    {
        return this.flag;
    }

    public void SetFlag(bool value)
    {
        this.flag = value;
    }

    public override object GetValue()
    {
        return this.GetFlag();
    }

    public override void SetValue(object value)
    {
        this.SetFlag(System.Convert.ToBoolean(value));
    }

    /// <summary>
    /// The target type is taken from the source before the kind is checked, so it is already
    /// changed when an unknown kind throws ArgumentOutOfRangeException. Every branch goes through
    /// System.Convert.ToBoolean, so zero becomes false and any other value becomes true.
    /// </summary>
    public override Variant CopyFrom(Variant other)
    {
        this.SetTargetType(other.GetTargetType());

        switch (other.GetKind())
        {
            case 19:
                this.SetFlag(((ByteHolder)other).GetFlag());
                break;
            case 15:
                this.SetFlag(System.Convert.ToBoolean(((FloatHolder)other).GetSingle()));
                break;
            case 26:
                this.SetFlag(System.Convert.ToBoolean(((Int64Value2)other).GetInt64()));
                break;
            case 20:
                this.SetFlag(System.Convert.ToBoolean(((Int16Variant)other).GetInt16()));
                break;
            case 21:
                this.SetFlag(System.Convert.ToBoolean(((DecimalHolder)other).GetDecimal()));
                break;
            case 17:
                this.SetFlag(System.Convert.ToBoolean(((ULongValue)other).GetUInt64()));
                break;
            case 9:
                this.SetFlag(System.Convert.ToBoolean(((ByteVariant)other).GetByte()));
                break;
            case 22:
                this.SetFlag(System.Convert.ToBoolean((object)((NativeIntVariant)other).GetHandle()));
                break;
            case 14:
                this.SetFlag(System.Convert.ToBoolean((object)((NativeUIntValue)other).GetUIntPtr()));
                break;
            case 7:
                this.SetFlag(System.Convert.ToBoolean(((ValueNode)other).GetObject()));
                break;
            case 18:
                this.SetFlag(System.Convert.ToBoolean(((CharValue2)other).GetChar()));
                break;
            case 23:
                this.SetFlag(System.Convert.ToBoolean(((DateTimeValue)other).GetInt32()));
                break;
            case 10:
                this.SetFlag(System.Convert.ToBoolean((object)((ConvertibleNumber)other).GetEnum()));
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// Copies both the flag and the target type; the constructor fixes the kind at 19.
    /// </summary>
    public override Variant Clone()
    {
        ByteHolder copy = new ByteHolder();
        copy.SetFlag(this.flag);
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
