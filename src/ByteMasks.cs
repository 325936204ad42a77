/// <summary>
/// Keeps only the top eight bits of an int, clearing the lower 24.
/// </summary>
internal static class ByteMasks
{
    public static int MaskHighByte(int value)
    {
        return value & -16777216;
    }
}
