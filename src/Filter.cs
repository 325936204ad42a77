using System;

/// <summary>
/// The context statistics of the arithmetic decoder, one entry per context.
/// </summary>
public sealed class Filter
{
    private int[] contexts;

    public Filter(int contextCount)
    {
        contexts = new int[contextCount];
    }

    /// <summary>
    /// Returns an independent copy of the statistics.
    /// </summary>
    public Filter Copy()
    {
        Filter copy = new Filter(contexts.Length);
        Array.Copy(contexts, copy.contexts, contexts.Length);
        return copy;
    }
}
