/// <summary>
/// Compiler level of a catalog entry (CatalogItem, ItemFilters), in ascending order.
/// </summary>
public enum Level
{
    Msc1400,
    Msc1500,
    Msc1600,
    Msc1700,
    Msc1800,
    Msc1900,
    Msc1910,
    Msc1911,
    Msc1912,
    Msc1914,
    Msc1920,
    Msc1930,
    Msc1931
}
