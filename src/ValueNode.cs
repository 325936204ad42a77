/// <summary>
/// A Variant whose constructor passes 7 to the base and which holds one arbitrary object. GetValue
/// and SetValue route to that object. CopyFrom takes the other variant's target type and value and
/// returns this node. Clone builds a new node with the same target type that refers to the same
/// object, so the object is shared rather than duplicated.
/// </summary>
internal sealed class ValueNode : Variant
{
    private object value;

    public ValueNode() : base(7)
    {
    }

    public object GetObject()
    {
        return this.value;
    }

    public void SetObject(object newValue)
    {
        this.value = newValue;
    }

    public override object GetValue()
    {
        return this.GetObject();
    }

    public override void SetValue(object newValue)
    {
        this.SetObject(newValue);
    }

    public override Variant CopyFrom(Variant other)
    {
        base.SetTargetType(other.GetTargetType());
        this.SetObject(other.GetValue());
        return this;
    }

    public override Variant Clone()
    {
        ValueNode clone = new ValueNode();
        clone.SetObject(this.value);
        clone.SetTargetType(this.GetTargetType());
        return clone;
    }
}
