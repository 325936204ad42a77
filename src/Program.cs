/*
 * Starts the application. After a startup gate it reads a release number from the 32-bit registry
 * view; when that number is missing or below 461808 it warns, starts a process and exits.
 * Otherwise it scans registry subkey display names for a product match, and only when one is found
 * does it search several registry locations for an install path, showing a message if none turns
 * up. Exceptions from these checks are shown in a message box, and startup continues into the
 * ImageViewerForm message loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;

internal static partial class Program
{
    [STAThread]
    internal static void Main()
    {
        // When the gate refuses, Main returns before any check runs or any window opens.
        if (!StartupCheck.IsAllowed())
        {
            return;
        }
        try
        {
            // A missing key or value yields -1, which is also below 461808, so the warning path
            // runs. ServiceNotification lets the box appear although no form exists yet, and
            // Environment.Exit ends the process with code 1 before the form is created.
            if (Program.GetFrameworkRelease() < 461808)
            {
                MessageBox.Show(StringResources.GetString(1601127361), StringResources.GetString(1601126994), MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                System.Diagnostics.Process.Start(StringResources.GetString(1601127007));
                Environment.Exit(1);
            }
            // flag first records whether any returned display name contains the resource
            // substring; the loop stops at the first such name.
            bool flag = false;
            using (IEnumerator<string> enumerator = Program.GetInstalledProducts().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.Contains(StringResources.GetString(1601127141)))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (flag)
            {
                string empty;
                // flag is reused for the result of the install lookup. The found path is
                // discarded, and only a failure produces a message.
                flag = Program.TryFindInstall(out empty);
                if (!flag)
                {
                    MessageBox.Show(StringResources.GetString(1601127154));
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception from the checks, such as a failed cast of the registry value, is only
            // displayed here; startup still goes on to the form.
            MessageBox.Show(ex.Message);
        }
        // Both calls must come before any control or window is created;
        // SetCompatibleTextRenderingDefault throws if a window already exists.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new ImageViewerForm());
    }

    /// <summary>
    /// Opens LocalMachine through the 32-bit registry view, so 32- and 64-bit processes read the
    /// same key. A null subkey is allowed in using. The value is read twice, once for the null test
    /// and once for the int cast. A value that is not a DWORD makes the cast throw, and Main
    /// catches that.
    /// </summary>
    private static int GetFrameworkRelease()
    {
        using (RegistryKey registryKey = RegistryKey.OpenBaseKey(
                   Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32)
                   .OpenSubKey(StringResources.GetString(1601126729)))
        {
            if (registryKey != null && registryKey.GetValue(StringResources.GetString(1601126791)) != null)
            {
                return (int)registryKey.GetValue(StringResources.GetString(1601126791));
            }
            return -1;
        }
    }

    /// <summary>
    /// The list is built eagerly, so all registry reads finish before the caller enumerates it. A
    /// missing parent key gives an empty list.
    /// </summary>
    private static IEnumerable<string> GetInstalledProducts()
    {
        List<string> result = new List<string>(); // Use list to store results
        RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(StringResources.GetString(1601126801));
        try
        {
            if (registryKey == null)
                return result;
            // Skips subkeys whose lowercased name contains either of two resource substrings.
            foreach (string subKeyName in registryKey.GetSubKeyNames().Where(name =>
                         !name.ToLower().Contains(StringResources.GetString(1601127398)) &&
                         !name.ToLower().Contains(StringResources.GetString(1601127409))))
            {
                string displayName;
                // Each subkey is reopened from LocalMachine as a resource prefix plus its name,
                // not relative to registryKey. A key that fails to open, or has no value, gives a
                // null name through the ?. chain and is skipped.
                using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(StringResources.GetString(1601126851) + subKeyName))
                {
                    displayName = subKey?.GetValue(StringResources.GetString(1601126444))?.ToString();
                }
                // Only non-empty names that match the resource regex pattern are kept.
                if (!string.IsNullOrEmpty(displayName) && Regex.IsMatch(displayName,
                        StringResources.GetString(1601126402)))
                {
                    result.Add(displayName);
                }
            }
        }
        finally
        {
            // Disposes the parent key even when the loop throws; the early return above also
            // passes through here.
            registryKey?.Dispose();
        }
        return result;
    }

    /// <summary>
    /// Tries MachineKey, then ClassesRoot, then SecondaryMachineKey, and &amp;&amp; stops at the
    /// first success; LegacyMachineKey is never tried. result starts as true, so an exception
    /// escaping the lookups would leave it true, although TryFindInstallAt catches its own
    /// exceptions.
    /// </summary>
    private static bool TryFindInstall(out string path)
    {
        bool result = true;
        path = string.Empty;
        try
        {
            if (!Program.TryFindInstallAt(SearchLocation.MachineKey, out path) && !Program.TryFindInstallAt(SearchLocation.ClassesRoot, out path) && !Program.TryFindInstallAt(SearchLocation.SecondaryMachineKey, out path))
            {
                result = false;
            }
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Each case opens its key read-only, reads the same value name and accepts it only if it
    /// starts with a resource prefix; LegacyMachineKey checks a different prefix. path is set only
    /// on success and stays empty otherwise. A missing value in the single-key cases makes
    /// StartsWith on null throw, a non-string value makes the cast throw, and the catch turns both
    /// into false.
    /// </summary>
    public static bool TryFindInstallAt(SearchLocation location, out string path)
    {
        bool result;
        path = string.Empty;
        try
        {
            switch (location)
            {
                case SearchLocation.MachineKey:
                    using (RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        StringResources.GetString(1601126414), false))
                    {
                        if (registryKey == null)
                        {
                            result = false;
                        }
                        else
                        {
                            object value = registryKey.GetValue(
                                StringResources.GetString(1601126477));
                            if (((string)value).StartsWith(StringResources.GetString(1601126495)))
                            {
                                path = value.ToString();
                                result = true;
                                // break leaves the switch from inside the using block, so the key
                                // is still disposed.
                                break;
                            }
                            result = false;
                        }
                    }
                    break;
                case SearchLocation.ClassesRoot:
                {
                    // The two ClassesRoot subkeys are tried in list order. A missing key or value
                    // moves on to the next one, and the first value with the prefix returns at
                    // once.
                    List<string> list = new List<string>();
                    list.Add(StringResources.GetString(1601126566));
                    list.Add(StringResources.GetString(1601126549));
                    foreach (string subkey in list)
                    {
                        using (RegistryKey registryKey2 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(subkey, false))
                        {
                            if (registryKey2 != null)
                            {
                                object value2 = registryKey2.GetValue(StringResources.GetString(1601126477));
                                if (value2 == null)
                                {
                                    continue;
                                }
                                else if (((string)value2).StartsWith(StringResources.GetString(1601126495)))
                                {
                                    path = value2.ToString();
                                    result = true;
                                    return result;
                                }
                            }
                        }
                    }
                    result = false;
                    break;
                }
                case SearchLocation.SecondaryMachineKey:
                {
                    using (RegistryKey registryKey3 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        StringResources.GetString(1601126615), false))
                    {
                        if (registryKey3 == null)
                        {
                            result = false;
                        }
                        else
                        {
                            object value3 = registryKey3.GetValue(
                                StringResources.GetString(1601126477));
                            if (((string)value3).StartsWith(StringResources.GetString(1601126495)))
                            {
                                path = value3.ToString();
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    break;
                }
                case SearchLocation.LegacyMachineKey:
                {
                    using (RegistryKey registryKey4 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        StringResources.GetString(1601128298), false))
                    {
                        if (registryKey4 == null)
                        {
                            result = false;
                        }
                        else
                        {
                            object value4 = registryKey4.GetValue(
                                StringResources.GetString(1601126477));
                            if (((string)value4).StartsWith(StringResources.GetString(1601128381)))
                            {
                                path = value4.ToString();
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    break;
                }
                // Any other enum value reports that no install was found.
                default:
                    result = false;
                    break;
            }
        }
        catch (Exception)
        {
            result = false;
        }
        return result;
    }
}
