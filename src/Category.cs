/// <summary>
/// Processor architecture of a catalog entry (CatalogItem, ItemFilters).
/// </summary>
public enum Category
{
    X86,
    X64,
    Ia64
}
