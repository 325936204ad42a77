using System;

/// <summary>
/// Kind 23: an int; not a DateTime despite the name, since its callers cast the value to int, uint and char.
/// </summary>
internal sealed class DateTimeValue : Variant
{
    private int value;

    public DateTimeValue() : base(23)
    {
    }

    public int GetInt32() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToInt32(value);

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
        var copy = new DateTimeValue();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
