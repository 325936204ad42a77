// Stand-in for the program's encrypted string table. The original build kept every string
// literal in an encrypted table that this source does not hold, so no id can be turned into
// text here: each call fails with MissingManifestResourceException naming the id.
using System.Resources;

internal static class StringResources
{
    internal static string GetString(int id)
    {
        throw new MissingManifestResourceException(
            "String " + id + " is kept in the program's encrypted string table, which this source does not hold.");
    }
}
