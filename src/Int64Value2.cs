using System;

/// <summary>
/// Kind 26: a long (Int64Value, kind 11, is another kind).
/// </summary>
internal sealed class Int64Value2 : Variant
{
    private long value;

    public Int64Value2() : base(26)
    {
    }

    public long GetInt64() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToInt64(value);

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
        var copy = new Int64Value2();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
