using System;

/// <summary>
/// The virtualizer's type table, used by Variant.CreateFor. Which type maps to which kind code, and
/// which types g and k stand for, is not part of this source; g and k stay null, and CreateFor
/// reaches them only after NormalizeType and GetKindCode, which throw.
/// </summary>
internal static class TypeHelper
{
    public static readonly Type g;

    public static readonly Type k;

    public static Type NormalizeType(Type type)
    {
        throw new NotSupportedException("The virtualizer's type normalisation (TypeHelper.NormalizeType) is not part of this source.");
    }

    public static int GetKindCode(Type type)
    {
        throw new NotSupportedException("The virtualizer's type-to-kind table (TypeHelper.GetKindCode) is not part of this source.");
    }
}
