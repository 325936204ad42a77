/*
 * Builds a fixed catalog of CatalogItem entries and narrows it to those whose GUID passes
 * ProductInstallChecker.IsInstalled. AllItems is where every entry comes from: it constructs a
 * fresh list on each call. FilterItems and ActiveItems both start from that list and chain lazy
 * LINQ Where filters, so the install check runs only when the caller enumerates the result, and
 * again on every enumeration. FilterItems applies the caller's predicate before the install check,
 * so the check runs only for entries the predicate keeps. The class holds no fields, so calls
 * share no state of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// All members are static; a result depends only on the string lookups made in AllItems and on what
/// IsInstalled reports at the moment the result is enumerated.
/// </summary>
public static class ItemFilters
{
    /// <summary>
    /// Returns the catalog entries that satisfy predicate and whose id IsInstalled accepts, in
    /// catalog order. AllItems runs at call time, so a string that Guid.Parse rejects throws here
    /// rather than during enumeration, and a null predicate also throws here because
    /// Enumerable.Where checks its arguments eagerly. Example: FilterItems(i =&gt; i.GetLevel() ==
    /// Level.Msc1930) lets through the four Msc1930 entries, two X64 and two X86, so IsInstalled
    /// runs at most four times per enumeration and the result holds zero to four items.
    /// </summary>
    public static IEnumerable<CatalogItem> FilterItems(Func<CatalogItem, bool> predicate)
    {
        // The caller's predicate is applied first; chained Where operators pass elements along one
        // at a time, so an entry the predicate rejects never reaches IsInstalled, and a narrow
        // predicate does not pay for install checks across the whole catalog.
        IEnumerable<CatalogItem> matching = Enumerable.Where<CatalogItem>(AllItems(), predicate);
        // Nothing is evaluated until enumeration, and each new enumeration runs both the predicate
        // and IsInstalled again, so two passes over one result can differ if the install check
        // answers differently in between; materialize with ToList for a stable snapshot. Some
        // GUIDs occur in more than one catalog entry, so the same id can appear more than once in
        // the output.
        return Enumerable.Where<CatalogItem>(matching, item => ProductInstallChecker.IsInstalled(item.GetId()));
    }

    /// <summary>
    /// Gives the same result as FilterItems with a predicate that accepts everything: every catalog
    /// entry whose id IsInstalled accepts, in catalog order and evaluated lazily. IsInstalled is
    /// called once per catalog entry per enumeration, repeated ids included.
    /// </summary>
    public static IEnumerable<CatalogItem> ActiveItems()
    {
        // The list is built eagerly here, so a GUID parsing error surfaces when ActiveItems is
        // called, not when its result is enumerated.
        List<CatalogItem> items = AllItems();
        // With no caller predicate in front, the install check sees every entry of the list.
        return Enumerable.Where<CatalogItem>(items, item => ProductInstallChecker.IsInstalled(item.GetId()));
    }

    /// <summary>
    /// Returns a new list on each call, so callers may add, remove or change entries without
    /// affecting later calls or other callers. Every id and label is looked up by numeric key
    /// through StringResources.GetString, and every id goes through Guid.Parse, which throws
    /// FormatException for text not in a GUID format and ArgumentNullException for null; a single
    /// bad lookup therefore makes AllItems fail, and FilterItems and ActiveItems with it, instead
    /// of skipping that entry.
    /// </summary>
    public static List<CatalogItem> AllItems()
    {
        // Entries run in ascending Level order from Msc1400 to Msc1931, and within a level the
        // entries that share a label key form a group of two or three with one entry per Category.
        // Ia64 appears only at Msc1400, Msc1500 and Msc1600; later levels list only X86 and X64,
        // and the X86/X64 order inside a group varies. Neither id nor label is unique: some id
        // keys recur within Msc1900 under different labels, and the last six Msc1910 entries
        // repeat at Msc1911 with the same ids, categories and labels.
        List<CatalogItem> result = new List<CatalogItem>
        {
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137462)), Level.Msc1400, Category.X86, StringResources.GetString(1601137505)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137525)), Level.Msc1400, Category.X64, StringResources.GetString(1601137505)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137568)), Level.Msc1400, Category.X86, StringResources.GetString(1601137555)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137632)), Level.Msc1400, Category.X64, StringResources.GetString(1601137555)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137619)), Level.Msc1400, Category.Ia64, StringResources.GetString(1601137555)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137214)), Level.Msc1400, Category.X86, StringResources.GetString(1601137257)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137277)), Level.Msc1400, Category.X64, StringResources.GetString(1601137257)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137320)), Level.Msc1400, Category.Ia64, StringResources.GetString(1601137257)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137307)), Level.Msc1400, Category.X86, StringResources.GetString(1601137350)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137369)), Level.Msc1400, Category.X64, StringResources.GetString(1601137350)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136900)), Level.Msc1400, Category.Ia64, StringResources.GetString(1601137350)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137015)), Level.Msc1400, Category.X86, StringResources.GetString(1601137058)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137077)), Level.Msc1400, Category.X64, StringResources.GetString(1601137058)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137120)), Level.Msc1400, Category.Ia64, StringResources.GetString(1601137058)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137107)), Level.Msc1500, Category.X86, StringResources.GetString(1601136702)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136652)), Level.Msc1500, Category.X64, StringResources.GetString(1601136702)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136767)), Level.Msc1500, Category.Ia64, StringResources.GetString(1601136702)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136810)), Level.Msc1500, Category.X86, StringResources.GetString(1601136789)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136874)), Level.Msc1500, Category.X64, StringResources.GetString(1601136789)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136853)), Level.Msc1500, Category.Ia64, StringResources.GetString(1601136789)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138432)), Level.Msc1500, Category.X86, StringResources.GetString(1601138547)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138502)), Level.Msc1500, Category.X64, StringResources.GetString(1601138547)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138609)), Level.Msc1500, Category.Ia64, StringResources.GetString(1601138547)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138588)), Level.Msc1500, Category.X86, StringResources.GetString(1601138639)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138210)), Level.Msc1500, Category.X64, StringResources.GetString(1601138639)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138189)), Level.Msc1500, Category.X86, StringResources.GetString(1601138296)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138259)), Level.Msc1500, Category.X64, StringResources.GetString(1601138296)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138366)), Level.Msc1500, Category.Ia64, StringResources.GetString(1601138296)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138409)), Level.Msc1600, Category.X86, StringResources.GetString(1601138388)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137961)), Level.Msc1600, Category.X64, StringResources.GetString(1601138388)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137940)), Level.Msc1600, Category.Ia64, StringResources.GetString(1601138388)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137991)), Level.Msc1600, Category.X86, StringResources.GetString(1601138098)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138055)), Level.Msc1600, Category.X64, StringResources.GetString(1601138098)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138162)), Level.Msc1600, Category.Ia64, StringResources.GetString(1601138098)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601138141)), Level.Msc1600, Category.X86, StringResources.GetString(1601137672)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137763)), Level.Msc1600, Category.X64, StringResources.GetString(1601137672)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137742)), Level.Msc1700, Category.X86, StringResources.GetString(1601137849)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137800)), Level.Msc1700, Category.X64, StringResources.GetString(1601137849)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601137915)), Level.Msc1700, Category.X86, StringResources.GetString(1601135398)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135376)), Level.Msc1700, Category.X64, StringResources.GetString(1601135398)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135427)), Level.Msc1700, Category.X86, StringResources.GetString(1601135534)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135517)), Level.Msc1700, Category.X64, StringResources.GetString(1601135534)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135560)), Level.Msc1800, Category.X86, StringResources.GetString(1601135163)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135114)), Level.Msc1800, Category.X64, StringResources.GetString(1601135163)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135221)), Level.Msc1800, Category.X86, StringResources.GetString(1601135264)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135237)), Level.Msc1800, Category.X64, StringResources.GetString(1601135264)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135344)), Level.Msc1800, Category.X86, StringResources.GetString(1601134883)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601134853)), Level.Msc1800, Category.X64, StringResources.GetString(1601134883)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601134960)), Level.Msc1800, Category.X86, StringResources.GetString(1601135011)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135026)), Level.Msc1800, Category.X64, StringResources.GetString(1601135011)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135005)), Level.Msc1800, Category.X86, StringResources.GetString(1601135048)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601134637)), Level.Msc1800, Category.X64, StringResources.GetString(1601135048)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601134616)), Level.Msc1800, Category.X86, StringResources.GetString(1601134667)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601134765)), Level.Msc1800, Category.X64, StringResources.GetString(1601134667)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601134744)), Level.Msc1900, Category.X86, StringResources.GetString(1601134795)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601134810)), Level.Msc1900, Category.X64, StringResources.GetString(1601134795)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136389)), Level.Msc1900, Category.X86, StringResources.GetString(1601136496)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136469)), Level.Msc1900, Category.X64, StringResources.GetString(1601136496)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136512)), Level.Msc1900, Category.X86, StringResources.GetString(1601136627)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136597)), Level.Msc1900, Category.X64, StringResources.GetString(1601136627)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136128)), Level.Msc1900, Category.X86, StringResources.GetString(1601136243)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136194)), Level.Msc1900, Category.X64, StringResources.GetString(1601136243)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136301)), Level.Msc1900, Category.X86, StringResources.GetString(1601136280)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136381)), Level.Msc1900, Category.X64, StringResources.GetString(1601136280)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135912)), Level.Msc1900, Category.X86, StringResources.GetString(1601135899)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135997)), Level.Msc1900, Category.X64, StringResources.GetString(1601135899)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136040)), Level.Msc1900, Category.X86, StringResources.GetString(1601136027)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136106)), Level.Msc1900, Category.X64, StringResources.GetString(1601136027)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601136085)), Level.Msc1900, Category.X86, StringResources.GetString(1601135616)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135717)), Level.Msc1900, Category.X64, StringResources.GetString(1601135616)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135696)), Level.Msc1900, Category.X86, StringResources.GetString(1601135747)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135840)), Level.Msc1900, Category.X64, StringResources.GetString(1601135747)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601135827)), Level.Msc1900, Category.X86, StringResources.GetString(1601116990)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117024)), Level.Msc1900, Category.X64, StringResources.GetString(1601116990)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117011)), Level.Msc1900, Category.X86, StringResources.GetString(1601117118)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117069)), Level.Msc1900, Category.X64, StringResources.GetString(1601117118)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117176)), Level.Msc1900, Category.X86, StringResources.GetString(1601116715)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116680)), Level.Msc1900, Category.X64, StringResources.GetString(1601116715)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116795)), Level.Msc1900, Category.X86, StringResources.GetString(1601116838)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116808)), Level.Msc1900, Category.X64, StringResources.GetString(1601116838)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116923)), Level.Msc1900, Category.X86, StringResources.GetString(1601116454)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116469)), Level.Msc1900, Category.X64, StringResources.GetString(1601116454)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116512)), Level.Msc1900, Category.X86, StringResources.GetString(1601116499)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116578)), Level.Msc1900, Category.X64, StringResources.GetString(1601116499)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116557)), Level.Msc1900, Category.X86, StringResources.GetString(1601116664)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116637)), Level.Msc1900, Category.X64, StringResources.GetString(1601116664)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116168)), Level.Msc1900, Category.X86, StringResources.GetString(1601116283)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116253)), Level.Msc1900, Category.X64, StringResources.GetString(1601116283)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116296)), Level.Msc1900, Category.X86, StringResources.GetString(1601116411)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116376)), Level.Msc1900, Category.X64, StringResources.GetString(1601116411)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117963)), Level.Msc1900, Category.X86, StringResources.GetString(1601118070)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601118037)), Level.Msc1900, Category.X64, StringResources.GetString(1601118070)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601118080)), Level.Msc1900, Category.X86, StringResources.GetString(1601118195)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601118165)), Level.Msc1900, Category.X64, StringResources.GetString(1601118195)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117696)), Level.Msc1900, Category.X86, StringResources.GetString(1601117811)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117760)), Level.Msc1900, Category.X64, StringResources.GetString(1601117811)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116296)), Level.Msc1900, Category.X86, StringResources.GetString(1601117875)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116376)), Level.Msc1900, Category.X64, StringResources.GetString(1601117875)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601118080)), Level.Msc1900, Category.X86, StringResources.GetString(1601117846)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601118165)), Level.Msc1900, Category.X64, StringResources.GetString(1601117846)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117950)), Level.Msc1910, Category.X86, StringResources.GetString(1601117481)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117441)), Level.Msc1910, Category.X64, StringResources.GetString(1601117481)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117548)), Level.Msc1910, Category.X86, StringResources.GetString(1601117535)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117571)), Level.Msc1910, Category.X64, StringResources.GetString(1601117535)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117678)), Level.Msc1910, Category.X86, StringResources.GetString(1601117657)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117186)), Level.Msc1910, Category.X64, StringResources.GetString(1601117657)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117293)), Level.Msc1910, Category.X86, StringResources.GetString(1601117272)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117362)), Level.Msc1910, Category.X64, StringResources.GetString(1601117272)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601117341)), Level.Msc1910, Category.X86, StringResources.GetString(1601117384)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114928)), Level.Msc1910, Category.X64, StringResources.GetString(1601117384)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114979)), Level.Msc1910, Category.X86, StringResources.GetString(1601114958)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115067)), Level.Msc1910, Category.X64, StringResources.GetString(1601114958)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115110)), Level.Msc1910, Category.X86, StringResources.GetString(1601115089)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114667)), Level.Msc1910, Category.X64, StringResources.GetString(1601115089)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114646)), Level.Msc1910, Category.X86, StringResources.GetString(1601114689)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114793)), Level.Msc1910, Category.X64, StringResources.GetString(1601114689)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114772)), Level.Msc1910, Category.X86, StringResources.GetString(1601114823)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114412)), Level.Msc1910, Category.X64, StringResources.GetString(1601114823)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114399)), Level.Msc1910, Category.X86, StringResources.GetString(1601114442)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114460)), Level.Msc1910, Category.X64, StringResources.GetString(1601114442)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114511)), Level.Msc1910, Category.X86, StringResources.GetString(1601114618)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114146)), Level.Msc1910, Category.X64, StringResources.GetString(1601114618)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114125)), Level.Msc1910, Category.X86, StringResources.GetString(1601114232)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114274)), Level.Msc1910, Category.X64, StringResources.GetString(1601114232)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114253)), Level.Msc1910, Category.X86, StringResources.GetString(1601114360)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115941)), Level.Msc1910, Category.X64, StringResources.GetString(1601114360)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115920)), Level.Msc1910, Category.X86, StringResources.GetString(1601115971)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115985)), Level.Msc1910, Category.X64, StringResources.GetString(1601115971)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116092)), Level.Msc1910, Category.X86, StringResources.GetString(1601116143)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116115)), Level.Msc1910, Category.X64, StringResources.GetString(1601116143)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115710)), Level.Msc1910, Category.X86, StringResources.GetString(1601115753)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115730)), Level.Msc1910, Category.X64, StringResources.GetString(1601115753)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115920)), Level.Msc1911, Category.X86, StringResources.GetString(1601115971)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115985)), Level.Msc1911, Category.X64, StringResources.GetString(1601115971)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116092)), Level.Msc1911, Category.X86, StringResources.GetString(1601116143)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601116115)), Level.Msc1911, Category.X64, StringResources.GetString(1601116143)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115710)), Level.Msc1911, Category.X86, StringResources.GetString(1601115753)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115730)), Level.Msc1911, Category.X64, StringResources.GetString(1601115753)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115837)), Level.Msc1912, Category.X64, StringResources.GetString(1601115880)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115902)), Level.Msc1912, Category.X86, StringResources.GetString(1601115880)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115433)), Level.Msc1912, Category.X64, StringResources.GetString(1601115412)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115517)), Level.Msc1912, Category.X86, StringResources.GetString(1601115412)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115560)), Level.Msc1912, Category.X64, StringResources.GetString(1601115547)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115647)), Level.Msc1912, Category.X86, StringResources.GetString(1601115547)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115178)), Level.Msc1912, Category.X86, StringResources.GetString(1601115157)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115243)), Level.Msc1912, Category.X64, StringResources.GetString(1601115157)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115222)), Level.Msc1912, Category.X86, StringResources.GetString(1601115265)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115365)), Level.Msc1912, Category.X64, StringResources.GetString(1601115265)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601115344)), Level.Msc1912, Category.X86, StringResources.GetString(1601112835)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112929)), Level.Msc1912, Category.X64, StringResources.GetString(1601112835)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112908)), Level.Msc1912, Category.X86, StringResources.GetString(1601113023)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113056)), Level.Msc1912, Category.X64, StringResources.GetString(1601113023)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113043)), Level.Msc1914, Category.X86, StringResources.GetString(1601112638)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112674)), Level.Msc1914, Category.X64, StringResources.GetString(1601112638)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112653)), Level.Msc1914, Category.X86, StringResources.GetString(1601112760)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112801)), Level.Msc1914, Category.X64, StringResources.GetString(1601112760)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112780)), Level.Msc1914, Category.X86, StringResources.GetString(1601112383)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112333)), Level.Msc1914, Category.X64, StringResources.GetString(1601112383)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112440)), Level.Msc1914, Category.X64, StringResources.GetString(1601112491)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112463)), Level.Msc1914, Category.X86, StringResources.GetString(1601112491)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112570)), Level.Msc1914, Category.X64, StringResources.GetString(1601112101)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112078)), Level.Msc1914, Category.X86, StringResources.GetString(1601112101)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112185)), Level.Msc1914, Category.X64, StringResources.GetString(1601112228)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112202)), Level.Msc1914, Category.X86, StringResources.GetString(1601112228)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601112309)), Level.Msc1914, Category.X86, StringResources.GetString(1601113888)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113908)), Level.Msc1914, Category.X64, StringResources.GetString(1601113888)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113959)), Level.Msc1914, Category.X86, StringResources.GetString(1601113938)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114036)), Level.Msc1914, Category.X64, StringResources.GetString(1601113938)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601114087)), Level.Msc1914, Category.X86, StringResources.GetString(1601114066)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113657)), Level.Msc1914, Category.X64, StringResources.GetString(1601114066)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113700)), Level.Msc1920, Category.X64, StringResources.GetString(1601113687)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113787)), Level.Msc1920, Category.X86, StringResources.GetString(1601113687)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113830)), Level.Msc1920, Category.X64, StringResources.GetString(1601113809)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113402)), Level.Msc1920, Category.X86, StringResources.GetString(1601113809)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113445)), Level.Msc1930, Category.X64, StringResources.GetString(1601113424)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113524)), Level.Msc1930, Category.X86, StringResources.GetString(1601113424)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113575)), Level.Msc1930, Category.X64, StringResources.GetString(1601113554)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113147)), Level.Msc1930, Category.X86, StringResources.GetString(1601113554)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113190)), Level.Msc1931, Category.X64, StringResources.GetString(1601113169)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113269)), Level.Msc1931, Category.X86, StringResources.GetString(1601113169)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601113312)), Level.Msc1931, Category.X64, StringResources.GetString(1601113299)),
            new CatalogItem(Guid.Parse(StringResources.GetString(1601110836)), Level.Msc1931, Category.X86, StringResources.GetString(1601113299))
        };
        // Nothing is cached, so each call repeats every string lookup and GUID parse and hands
        // back its own list.
        return result;
    }
}
