using System;

/// <summary>
/// Kind 24: a double; not a bool despite the name, since its callers cast the value to long and ulong.
/// </summary>
internal sealed class BooleanHolder : Variant
{
    private double value;

    public BooleanHolder() : base(24)
    {
    }

    public double GetDouble() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToDouble(value);

    /// <summary>
    /// Takes the source's target type, then its value through SetValue.
    /// </summary>
    public override Variant CopyFrom(Variant source)
    {
        SetTargetType(source.GetTargetType());
        SetValue(source.GetValue());
        return this;
    }

    public override Variant Clone()
    {
        var copy = new BooleanHolder();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
