using System;

/// <summary>
/// Kind 9: a byte.
/// </summary>
internal sealed class ByteVariant : Variant
{
    private byte value;

    public ByteVariant() : base(9)
    {
    }

    public byte GetByte() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToByte(value);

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
        var copy = new ByteVariant();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
