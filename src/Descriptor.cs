/// <summary>
/// Base for descriptors kept in a Slot; each type gives its own fixed kind code.
/// </summary>
internal abstract class Descriptor
{
    public abstract byte Kind { get; }
}
