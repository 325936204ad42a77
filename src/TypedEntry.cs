using System;

/// <summary>
/// Base for entries holding a value whose target type is set separately from the value itself.
/// </summary>
internal abstract class TypedEntry : UnsupportedValueNode
{
    private Type targetType;

    public abstract object GetValue();

    public abstract void SetValue2(object value);

    /// <summary>
    /// Subclasses decide compatibility; GetKind returns null until SetTargetType is called.
    /// </summary>
    public abstract bool IsCompatibleWith(TypedEntry other);

    public Type GetKind() => targetType;

    public void SetTargetType(Type type)
    {
        targetType = type;
    }
}
