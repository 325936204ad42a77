/// <summary>
/// Kind 25: any other value, which Variant.CreateFor has already converted to its declared type;
/// it is stored as given.
/// </summary>
internal sealed class ConvertibleValue : Variant
{
    private object value;

    public ConvertibleValue(object value) : base(25)
    {
        this.value = value;
    }

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = value;

    /// <summary>
    /// Takes the source's target type, then its value.
    /// </summary>
    public override Variant CopyFrom(Variant source)
    {
        SetTargetType(source.GetTargetType());
        SetValue(source.GetValue());
        return this;
    }

    public override Variant Clone()
    {
        var copy = new ConvertibleValue(this.value);
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
