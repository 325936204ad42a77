/*
 * Yields seven integers in fixed order; only the second and sixth depend on the seed, through XOR.
 */
using System.Collections.Generic;

internal static class Sequences
{
    internal static IEnumerable<int> GetNumbers(int seed)
    {
        yield return 899443029;
        yield return seed ^ -230980759;
        yield return 826144967;
        yield return -197387704;
        yield return 133023122;
        yield return seed ^ 510547543;
        yield return -35692155;
    }
}
