internal sealed class ValueNode : Variant
{
    private object value;

    public ValueNode() : base(7)
    {
    }

    public object GetKind()
    {
        return this.value;
    }

    public void SetValue3(object newValue)
    {
        this.value = newValue;
    }

    public override object GetValue()
    {
        return this.GetKind();
    }

    public override void SetValue(object newValue)
    {
        this.SetValue3(newValue);
    }

    public override Variant CopyFrom(Variant other)
    {
        base.SetTargetType(other.GetTargetType());
        this.SetValue3(other.GetValue());
        return this;
    }

    public override Variant Clone()
    {
        ValueNode clone = new ValueNode();
        clone.SetValue3(this.value);
        clone.SetTargetType(this.GetTargetType());
        return clone;
    }
}
