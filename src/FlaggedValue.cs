/// <summary>
/// Holds a long value and a boolean flag, both set by the constructor and only read afterward.
/// </summary>
public sealed class FlaggedValue
{
    private long value;

    private bool flagged;

    public FlaggedValue(long value, bool flagged)
    {
        this.value = value;
        this.flagged = flagged;
    }

    public long GetValue()
    {
        return value;
    }

    public bool IsFlagged()
    {
        return flagged;
    }
}
