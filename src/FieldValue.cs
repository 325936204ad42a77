/*
 * Holds a reflected field, the object it is read on and an optional parent node as a Variant of
 * kind 6. The setters are private, so these values come only from the constructors, Clone or
 * CopyFrom.
 */
using System;
using System.Reflection;

internal sealed partial class FieldValue : UnsupportedValueNode
{
    private object owner;

    private FieldInfo fieldInfo;

    /// <summary>
    /// Set only by the three-argument constructor and by Clone.
    /// </summary>
    private UnsupportedValueNode parentValue;

    public FieldValue() : base(6)
    {
    }

    public FieldValue(FieldInfo field, object target) : this()
    {
        SetFieldInfo(field);
        SetOwner(target);
    }

    public FieldValue(FieldInfo field, object target, UnsupportedValueNode parent) : this(field, target)
    {
        SetParentValue(parent);
    }

    public object GetOwner()
    {
        return owner;
    }

    private void SetOwner(object value)
    {
        owner = value;
    }

    public FieldInfo GetFieldInfo()
    {
        return fieldInfo;
    }

    private void SetFieldInfo(FieldInfo value)
    {
        fieldInfo = value;
    }

    public UnsupportedValueNode GetParentValue()
    {
        return parentValue;
    }

    private void SetParentValue(UnsupportedValueNode value)
    {
        parentValue = value;
    }

    /// <summary>
    /// Copies the owner and FieldInfo from another kind-6 value but leaves parentValue as it was.
    /// For any other kind the target type has already been overwritten when the exception is
    /// thrown.
    /// </summary>
    public override Variant CopyFrom(Variant other)
    {
        base.SetTargetType(other.GetTargetType());
        if (other.GetKind() == 6)
        {
            FieldValue source = (FieldValue)other;
            SetOwner(source.GetOwner());
            SetFieldInfo(source.GetFieldInfo());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    /// <summary>
    /// Unlike CopyFrom, the clone also carries the parent node. The owner, field and parent are
    /// shared references, not copies.
    /// </summary>
    public override Variant Clone()
    {
        FieldValue fieldValue = new FieldValue();
        fieldValue.SetOwner(GetOwner());
        fieldValue.SetFieldInfo(GetFieldInfo());
        fieldValue.SetParentValue(GetParentValue());
        fieldValue.SetTargetType(GetTargetType());
        return fieldValue;
    }
}
