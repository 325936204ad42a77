internal sealed class Int32Holder : UnsupportedValueNode
{
    private int number;

    public Int32Holder() : base(3)
    {
    }

    public int GetNumber()
    {
        return this.number;
    }

    public void SetNumber(int value)
    {
        this.number = value;
    }

    /// <summary>
    /// Only another kind-3 holder is accepted. The target type is copied first, so it stays changed
    /// even when the call throws.
    /// </summary>
    public override Variant CopyFrom(Variant other)
    {
        this.SetTargetType(other.GetTargetType());

        if (other.GetKind() == 3)
        {
            this.SetNumber(((Int32Holder)other).GetNumber());
        }
        else
        {
            throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }

    public override Variant Clone()
    {
        Int32Holder copy = new Int32Holder();
        copy.SetNumber(this.number);
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
