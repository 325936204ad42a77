/// <summary>
/// Product state returned by MsiQueryProductState (MSI's INSTALLSTATE values); only the states
/// ProductInstallChecker tests are named.
/// </summary>
internal enum InstallState
{
    Local = 3,
    Default = 5
}
