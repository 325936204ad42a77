using System;

/// <summary>
/// Two inclusive ends, in either order.
/// </summary>
internal struct Interval
{
    public int Start;

    public int End;

    public Interval(int start, int end)
    {
        Start = start;
        End = end;
    }

    /// <summary>
    /// The number of values covered, counting both ends.
    /// </summary>
    public int Length()
    {
        return Math.Abs(End - Start) + 1;
    }
}
