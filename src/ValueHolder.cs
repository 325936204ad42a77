/// <summary>
/// Kind 12: a native-sized value, read by NativeIntVariant through GetIntPtr.
/// </summary>
internal sealed class ValueHolder : Variant
{
    private nint value;

    public ValueHolder() : base(12)
    {
    }

    public nint GetIntPtr() => this.value;

    public override object GetValue() => this.value;

    public override void SetValue(object value) => this.value = (nint)value;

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
        var copy = new ValueHolder();
        copy.value = this.value;
        copy.SetTargetType(GetTargetType());
        return copy;
    }
}
