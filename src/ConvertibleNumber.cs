using System;

/// <summary>
/// Kind 10: an enum value, kept in its own enum type.
/// </summary>
internal sealed class ConvertibleNumber : Variant
{
    private Enum value;

    public ConvertibleNumber(Enum value) : base(10)
    {
        this.value = value;
    }

    public Enum GetEnum() => this.value;

    public override object GetValue() => this.value;

    /// <summary>
    /// Keeps the enum type: the new value, an enum or an integer, is turned into that type.
    /// </summary>
    public override void SetValue(object value) => this.value = (Enum)Enum.ToObject(this.value.GetType(), value);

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
        var copy = new ConvertibleNumber(this.value);
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
