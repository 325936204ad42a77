using System;

/// <summary>
/// Kind 15: a float.
/// </summary>
internal sealed class FloatHolder : Variant
{
    private float value;

    public FloatHolder() : base(15)
    {
    }

    public float GetSingle() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToSingle(value);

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
        var copy = new FloatHolder();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
