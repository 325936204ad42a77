using System;

/// <summary>
/// Base for entries holding a value whose target type is set separately from the value itself.
/// </summary>
internal abstract class TypedEntry : UnsupportedValueNode
{
    private Type targetType;

    protected TypedEntry(int kind) : base(kind)
    {
    }

    public abstract override object GetValue();

    public abstract override void SetValue(object value);

    /// <summary>
    /// Subclasses decide compatibility; GetEntryTargetType returns null until SetEntryTargetType is called.
    /// </summary>
    public abstract bool IsCompatibleWith(TypedEntry other);

    public Type GetEntryTargetType() => targetType;

    public void SetEntryTargetType(Type type)
    {
        targetType = type;
    }
}
