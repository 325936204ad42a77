/// <summary>
/// Asks Windows Installer through MsiQueryProductState whether products are installed, formatting
/// each GUID with a format string taken from resources.
/// </summary>
public static class ProductInstallChecker
{
    [System.Runtime.InteropServices.DllImport("msi.dll", EntryPoint = "MsiQueryProductState", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    private static extern InstallState QueryProductState(string productCode);

    public static bool AnyInstalled(System.Collections.Generic.IEnumerable<System.Guid> productCodes)
    {
        // Stops at the first installed code, and an empty sequence yields false.
        return System.Linq.Enumerable.Any(productCodes, IsInstalled);
    }

    public static bool IsInstalled(System.Guid productCode)
    {
        InstallState state = QueryProductState(string.Format(StringResources.GetString(1601137444), productCode));
        // Only the Local and Default states count as installed, and every other state returns
        // false.
        if (state != InstallState.Local && state != InstallState.Default)
        {
            return false;
        }
        return true;
    }
}
