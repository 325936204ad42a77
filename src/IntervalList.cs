/*
 * Holds intervals that may run forward or backward (Start above End), with helpers to total their
 * lengths, test membership, clip them to bounds and print them. Intersect first rewrites negative
 * ends relative to the upper bound, then drops, keeps or clips each interval in place.
 */
using System;
using System.Text;
using System.Collections.Generic;

internal sealed class IntervalList : List<Interval>
{
    public int TotalLength()
    {
        int num = 0;
        foreach (Interval interval in this)
        {
            num += interval.Length();
        }
        return num;
    }

    /// <summary>
    /// Both ends are inclusive in either direction, so (5, 2) contains 2, 3, 4 and 5.
    /// </summary>
    public bool Contains(int value)
    {
        foreach (Interval interval in this)
        {
            if (interval.Start < interval.End
                ? (value >= interval.Start && value <= interval.End)
                : (value >= interval.End && value <= interval.Start))
            {
                return true;
            }
        }

        return false;
    }

    internal void Intersect(int start, int end)
    {
        // Equal bounds are allowed and describe a single position.
        if (end < start)
        {
            throw new ArgumentException(StringResources.GetString(1601129994));
        }

        // Walking from the back lets RemoveAt shift only entries that were already handled.
        for (int num = base.Count - 1; num >= 0; num--)
        {
            Interval interval = base[num];
            // Negative ends count from end: with end 10, -1 becomes 10 and -3 becomes 8. They are
            // written back at once, so an interval that needs no clipping keeps them too.
            NormalizeIndex(ref interval.Start, end);
            NormalizeIndex(ref interval.End, end);
            base[num] = interval;
            // An interval with equal ends takes the reversed branch.
            if (interval.Start < interval.End)
            {
                // With bounds 0..10, (12, 15) lies wholly outside and is removed, while (5, 12)
                // falls through and is clipped to (5, 10).
                if (interval.End < start || end < interval.Start)
                {
                    RemoveAt(num);
                    continue;
                }

                if (start <= interval.Start && interval.End <= end)
                {
                    continue;
                }

                if (interval.Start < start)
                {
                    interval.Start = start;
                }

                if (interval.End > end)
                {
                    interval.End = end;
                }
            }
            else
            {
                // For a reversed interval Start is the upper end; any part outside the bounds drops
                // it entirely rather than clipping.
                if (interval.Start < start || end < interval.End)
                {
                    RemoveAt(num);
                    continue;
                }

                // After the check above, a reversed interval lying wholly within the bounds is
                // kept unchanged.
                if (end >= interval.Start && interval.End >= start)
                {
                    continue;
                }

                if (interval.End < start)
                {
                    interval.End = start;
                }

                if (interval.Start > end)
                {
                    interval.Start = end;
                }
            }

            // Writes back the clipped ends, since only the normalized interval was stored earlier.
            base[num] = interval;
        }
    }

    internal static IntervalList FromRange(int start, int end)
    {
        IntervalList list = new IntervalList();
        // Start and end are stored as given, so a reversed range stays reversed.
        list.Add(new Interval(start, end));
        return list;
    }

    private static void NormalizeIndex(ref int index, int end)
    {
        if (index < 0)
        {
            index = index + end + 1;
        }
    }

    public override string ToString()
    {
        // Joins the intervals' own strings with a separator taken from the string resources.
        return string.Join(StringResources.GetString(1601130096), base.ConvertAll((Interval interval) => interval.ToString()).ToArray());
    }
}
