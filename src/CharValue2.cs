using System;

/// <summary>
/// Kind 18: a char (CharValue, kind 4, is another kind).
/// </summary>
internal sealed class CharValue2 : Variant
{
    private char value;

    public CharValue2() : base(18)
    {
    }

    public char GetChar() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = Convert.ToChar(value);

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
        var copy = new CharValue2();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
