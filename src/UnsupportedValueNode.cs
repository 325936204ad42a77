using System;

/// <summary>
/// Base for the variants that stand for a place or a record rather than a value (fields, array
/// cells, Int32Holder); reading or writing them as a plain value is not supported.
/// </summary>
internal abstract class UnsupportedValueNode : Variant
{
    protected UnsupportedValueNode(int kind) : base(kind)
    {
    }

    public override object GetValue()
    {
        throw new NotSupportedException();
    }

    public override void SetValue(object value)
    {
        throw new NotSupportedException();
    }
}
