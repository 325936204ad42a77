using System;

/// <summary>
/// Kind 21: a decimal.
/// </summary>
internal sealed class DecimalHolder : Variant
{
    private decimal value;

    public DecimalHolder() : base(21)
    {
    }

    public decimal GetDecimal() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToDecimal(value);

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
        var copy = new DecimalHolder();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
