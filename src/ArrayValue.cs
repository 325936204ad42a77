/*
 * Wraps a System.Array as a Variant of kind 5, the number passed to the base constructor, and
 * supports cloning and filling from another Variant.
 */
using System;

internal sealed partial class ArrayValue : Variant
{
    private Array array;

    public ArrayValue() : base(5)
    {
    }

    public Array GetArray()
    {
        return array;
    }

    public void SetArray(Array value)
    {
        array = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetValue()
    {
        return GetArray();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(object value)
    {
        // A value that is not an Array makes the cast throw InvalidCastException; null is stored
        // as is.
        SetArray((Array)value);
    }

    /// <summary>
    /// The clone holds the same array reference and target type, so element changes made through
    /// either object show in both.
    /// </summary>
    public override Variant Clone()
    {
        ArrayValue clone = new ArrayValue();
        clone.SetArray(array);
        clone.SetTargetType(GetTargetType());
        return clone;
    }

    /// <summary>
    /// Accepts kind 5 (another ArrayValue) or kind 7, whose GetObject result is cast to Array. Any
    /// other kind throws, but only after the target type has already been overwritten.
    /// </summary>
    public override Variant CopyFrom(Variant other)
    {
        SetTargetType(other.GetTargetType());
        int kind = other.GetKind();
        if (kind != 5)
        {
            if (kind == 7)
            {
                SetArray((Array)((ValueNode)other).GetObject());
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            SetArray(((ArrayValue)other).GetArray());
        }

        return this;
    }
}
