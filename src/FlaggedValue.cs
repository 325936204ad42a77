public sealed class FlaggedValue
{
    private long value;

    private bool flagged;

    /// <summary>
    /// The value and flag never change after construction.
    /// </summary>
    public FlaggedValue(long a, bool b)
    {
        value = a;
        flagged = b;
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
