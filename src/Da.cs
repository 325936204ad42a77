using System.Linq;

internal static class Da
{
    /// <summary>
    /// Whether two index arrays hold the same indices in the same order.
    /// </summary>
    public static bool a(int[] first, int[] second)
    {
        return first.SequenceEqual(second);
    }
}
