/// <summary>
/// Computes two Windows checks once in the static constructor and caches them: whether the OS is
/// Windows NT 6.0 or later, and whether the process counts as interactive. The interactive check
/// runs only on 6.0 or later and becomes false if it throws.
/// </summary>
internal static class PlatformChecks
{
    private static readonly bool isVistaOrLater;

    private static readonly bool isInteractiveSession;

    static PlatformChecks()
    {
        System.OperatingSystem osVersion = System.Environment.OSVersion;
        isVistaOrLater = (osVersion.Platform == System.PlatformID.Win32NT && osVersion.Version >= new System.Version(6, 0));
        if (IsVistaOrLater())
        {
            try
            {
                isInteractiveSession = DetectInteractiveSession(osVersion);
            }
            catch
            {
                isInteractiveSession = false;
            }
        }
    }

    public static bool IsVistaOrLater()
    {
        return isVistaOrLater;
    }

    public static bool IsInteractiveSession()
    {
        return isInteractiveSession;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool DetectInteractiveSession(System.OperatingSystem os)
    {
        // Returns true for version 6.2.9200 or later, or when the current process session ID is
        // not 0.
        if (os.Platform != System.PlatformID.Win32NT || os.Version >= new System.Version(6, 2, 9200) || System.Diagnostics.Process.GetCurrentProcess().SessionId != 0)
        {
            return true;
        }
        return false;
    }
}
