/// <summary>
/// A plain holder for a state byte, a count and an owning Descriptor, exposed through get and set
/// pairs with no validation. A new instance starts at 0, 0 and null.
/// </summary>
internal sealed class Slot
{
    private byte state;

    private int count;

    private Descriptor owner;

    public byte GetState()
    {
        return this.state;
    }

    public void SetState(byte value)
    {
        this.state = value;
    }

    public int GetCount()
    {
        return this.count;
    }

    public void SetCount(int value)
    {
        this.count = value;
    }

    public Descriptor GetOwner()
    {
        return this.owner;
    }

    public void SetOwner(Descriptor value)
    {
        this.owner = value;
    }
}
