using System;

internal sealed partial class ArrayValue : Variant
{
    private Array array;

    public ArrayValue() : base(5)
    {
    }

    public Array GetKind()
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
        return GetKind();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(object obj)
    {
        SetArray((Array)obj);
    }

    public override Variant Clone()
    {
        ArrayValue clone = new ArrayValue();
        clone.SetArray(array);
        clone.SetTargetType(GetTargetType());
        return clone;
    }

    public override Variant CopyFrom(Variant other)
    {
        SetTargetType(other.GetTargetType());
        int num = other.GetKind();
        if (num != 5)
        {
            if (num == 7)
            {
                SetArray((Array)((ValueNode)other).GetKind());
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            SetArray(((ArrayValue)other).GetKind());
        }

        return this;
    }
}
