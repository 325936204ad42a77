/*
 * Answers environment questions: whether the OS is an NT-family Windows at version 6.0 or later,
 * whether it is any Windows platform, and whether a registry install value can be read. Registry
 * subkey paths are resource strings with the shared product suffix appended, and the second path
 * is tried only when the first key is missing. Each boolean check swallows exceptions and reports
 * false.
 */
using System;
using Microsoft.Win32;

internal static class OsInfo
{
    public static string GetProductSuffix()
    {
        return StringResources.GetString(1601133351);
    }


    public static bool IsWindowsVistaOrNewer()
    {
        try
        {
            OperatingSystem os = Environment.OSVersion;
            // Both conditions must hold: 6.1 or 10.0 on NT passes, 5.1 fails, and a non-NT
            // platform fails at any version.
            return os.Platform == PlatformID.Win32NT && os.Version >= new Version(6, 0);
        }
        catch
        {
            return false;
        }
    }


    public static bool IsWindowsPlatform()
    {
        try
        {
            PlatformID platform = Environment.OSVersion.Platform;
            return platform == PlatformID.Win32S || platform == PlatformID.Win32Windows || platform == PlatformID.Win32NT;
        }
        catch
        {
            return false;
        }
    }

    public static bool IsFrameworkInstalled()
    {
        // An existing key without the named value also yields null here, so it counts as not
        // installed.
        return RegistryGetInstallDir() != null;
    }


    private static string RegistryGetInstallDir()
    {
        try
        {
            RegistryKey k = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(GetPath());

            if (k == null)
            {
                // The fallback path is opened only when the first key is absent.
                k = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(GetPath2());
            }
            
            if (k == null)
            {
                return null;
            }

            // A value stored as a non-string type makes this cast throw, and the catch turns that
            // into null.
            string sPath = (string) k.GetValue(StringResources.GetString(1601133369), null);

            k.Close();

            return sPath;
        }
        catch
        {
            return null;
        }

    }


    private static string GetPath()
    {
        return StringResources.GetString(1601133320) + GetProductSuffix();
    }


    private static string GetPath2()
    {
        return StringResources.GetString(1601133412) + GetProductSuffix();
    }
}
