using System;

/// <summary>
/// Kind 2: a bool (ByteHolder, kind 19, and BooleanHolder, kind 24, are other kinds).
/// </summary>
internal sealed class BooleanValue : Variant
{
    private bool value;

    public BooleanValue() : base(2)
    {
    }

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToBoolean(value);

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
        var copy = new BooleanValue();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
