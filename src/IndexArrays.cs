using System.Linq;

internal static class IndexArrays
{
    /// <summary>
    /// Whether two index arrays hold the same indices in the same order.
    /// </summary>
    public static bool AreEqual(int[] first, int[] second)
    {
        return first.SequenceEqual(second);
    }
}
