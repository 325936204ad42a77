using System;

/// <summary>
/// Two inclusive ends, in either order.
/// </summary>
internal struct Interval
{
    public int nx;

    public int b;

    public Interval(int start, int end)
    {
        nx = start;
        b = end;
    }

    /// <summary>
    /// The number of values covered, counting both ends.
    /// </summary>
    public int a()
    {
        return Math.Abs(b - nx) + 1;
    }
}
