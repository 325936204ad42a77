using System;

/// <summary>
/// Kind 20: a short.
/// </summary>
internal sealed class Int16Variant : Variant
{
    private short value;

    public Int16Variant() : base(20)
    {
    }

    public short GetInt16() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToInt16(value);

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
        var copy = new Int16Variant();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
