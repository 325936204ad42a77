/*
 * Loads native libraries on Windows from an architecture-specific subdirectory, trying the folder
 * of the assembly holding this class and then the application base directory. The architecture
 * name comes from an environment variable or the pointer size, and notes gathered in a ProbeReport
 * go into the exception thrown when both folders fail. Loaded handles are cached in a static
 * dictionary keyed by the requested name, so a request for a cached name returns at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

internal sealed class NativeLibraryLoader
{
    [DllImport("kernel32", EntryPoint = "LoadLibrary", SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = true)]
    private static extern nint LoadLibrary(string dllFileName);

    /// <summary>
    /// Architecture names, matched case-insensitively, with the pointer size (4 or 8) that
    /// GetCurrentRuntimeArchitectureInfo compares against IntPtr.Size.
    /// </summary>
    private readonly Dictionary<string, int> registeredArchitectures =
        new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { StringResources.GetString(1601127902), 4 },
            { StringResources.GetString(1601110170), 8 },
            { StringResources.GetString(1601110246), 8 },
            { StringResources.GetString(1601110259), 4 }
        };

    /// <summary>
    /// Uses the same four keys as registeredArchitectures, so any name that passed that lookup also
    /// finds its subdirectory here; one name maps to itself.
    /// </summary>
    private readonly Dictionary<string, string> platformDirectories =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { StringResources.GetString(1601127902), StringResources.GetString(1601127902) },
            { StringResources.GetString(1601110170), StringResources.GetString(1601127888) },
            { StringResources.GetString(1601110246), StringResources.GetString(1601110265) },
            { StringResources.GetString(1601110259), StringResources.GetString(1601110219) }
        };

    private readonly object syncLock = new object();

    public NativeLibraryLoader()
    {
    }

    /// <summary>
    /// Static, so loaded handles are shared by all instances; nothing removes entries.
    /// </summary>
    private static readonly IDictionary<string, nint> registeredLibPaths =
        new Dictionary<string, nint>();

    public static bool IsWindows()
    {
        return RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
    }

    public static bool IsWindowsPlatform()
    {
        return
            Environment.OSVersion.Platform == PlatformID.Win32NT ||
            (int)Environment.OSVersion.Platform == 0 ||
            Environment.OSVersion.Platform == PlatformID.Win32Windows ||
            Environment.OSVersion.Platform == PlatformID.WinCE;
    }

    /// <summary>
    /// Appends the extension string only on Windows and only when the name lacks it, comparing
    /// case-insensitively; null or empty names pass through.
    /// </summary>
    private static string CorrectDllExtension(string initName)
    {
        if (string.IsNullOrEmpty(initName))
        {
            return initName;
        }

        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return initName;
        }

        var extension = StringResources.GetString(1601127531);
        return initName.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? initName : initName + extension;
    }

    /// <summary>
    /// Picks the architecture name: if the environment variable is unset or empty, a note is added
    /// and IntPtr.Size decides. A name absent from registeredArchitectures makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    private ProbeReport GetCurrentRuntimeArchitectureInfo()
    {
        var currentArchitecture = Environment.GetEnvironmentVariable(StringResources.GetString(1601110231));
        var report = new ProbeReport();

        if (!string.IsNullOrEmpty(currentArchitecture))
        {
            report.SetPreferredName(currentArchitecture);
        }
        else
        {
            report.AddMessage(StringResources.GetString(1601111858), Array.Empty<object>());
            report.SetPreferredName(IntPtr.Size == 8 ? StringResources.GetString(1601127888) : StringResources.GetString(1601127902));
        }

        var checkArch = registeredArchitectures[report.GetPreferredName()];

        // On a size mismatch, one particular 8-byte name in a 4-byte process is swapped for a
        // 4-byte name and noted; any other mismatch keeps the name and only adds a note.
        if (checkArch != IntPtr.Size)
        {
            if (string.Equals(report.GetPreferredName(), StringResources.GetString(1601110170), StringComparison.OrdinalIgnoreCase) &&
                IntPtr.Size == 4)
            {
                report.SetPreferredName(StringResources.GetString(1601127902));
                report.AddMessage(StringResources.GetString(1601111926), new object[] { report.GetPreferredName(), checkArch, IntPtr.Size });
            }
            else
            {
                report.AddMessage(StringResources.GetString(1601112061), new object[] { report.GetPreferredName(), checkArch, IntPtr.Size });
            }
        }

        return report;
    }

    private string GetRegisteredPlatformStringValue(string currentPlatform)
    {
        if (string.IsNullOrEmpty(currentPlatform))
        {
            return null;
        }

        string value;
        return platformDirectories.TryGetValue(currentPlatform, out value) ? value : null;
    }

    /// <summary>
    /// Does nothing off Windows; names are tried in order, and the first one found in neither
    /// folder stops the loop with an exception.
    /// </summary>
    public void Preload(IEnumerable<string> files)
    {
        if (!IsWindowsPlatform())
        {
            return;
        }

        foreach (var file in files)
        {
            TryLoadRelevant(file);
        }
    }

    private void TryLoadRelevant(string fileNamePattern)
    {
        if (!IsWindows())
        {
            return;
        }

        try
        {
            lock (syncLock)
            {
                // The cache is keyed by the name as passed, before any extension is appended.
                if (registeredLibPaths.ContainsKey(fileNamePattern))
                {
                    return;
                }

                var archInfo = GetCurrentRuntimeArchitectureInfo();
                // The first search folder is the directory of the assembly that defines this
                // class.
                var searchPath = Path.GetDirectoryName(GetType().GetTypeInfo().Assembly.Location);

                if (LoadFromDirectory(fileNamePattern, searchPath, archInfo) != IntPtr.Zero)
                {
                    return;
                }

                searchPath = AppContext.BaseDirectory;

                if (LoadFromDirectory(fileNamePattern, searchPath, archInfo) != IntPtr.Zero)
                {
                    return;
                }

                // Both folders failed: the message combines the requested name, the architecture
                // name and any report notes.
                var sb = new StringBuilder();
                sb.Append(StringResources.GetString(1601111665) + fileNamePattern + StringResources.GetString(1601111630) + archInfo.GetPreferredName() + StringResources.GetString(1601130967));

                if (archInfo.HasMessages())
                {
                    sb.Append(StringResources.GetString(1601111729) + archInfo.JoinMessages());
                }

                throw new Exception(sb.ToString());
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    private nint LoadFromDirectory(string libName, string basePath, ProbeReport archInfo)
    {
        var platformSpecificAppend = GetRegisteredPlatformStringValue(archInfo.GetPreferredName());
        // Combining with string.Empty leaves basePath unchanged, so the probe path is basePath,
        // then the platform subdirectory, then the library name.
        var fullDllPath = Path.Combine(Path.Combine(basePath, string.Empty), platformSpecificAppend);
        return LoadFromDirectory(libName, fullDllPath);
    }

    /// <summary>
    /// Returns the handle from LoadLibrary, or zero when the file is absent or loading fails; the
    /// extension is added before File.Exists is checked.
    /// </summary>
    private nint LoadFromDirectory(string libName, string filePathWithoutLibName)
    {
        nint loadedDll = IntPtr.Zero;
        var testPath = CorrectDllExtension(Path.Combine(filePathWithoutLibName, libName));

        if (File.Exists(testPath))
        {
            try
            {
                var maybeLoadedDll = LoadLibrary(testPath);

                if (loadedDll == IntPtr.Zero)
                {
                    loadedDll = maybeLoadedDll;
                }

                if (loadedDll != IntPtr.Zero)
                {
                    // Only a nonzero handle is cached, so a failed load can be retried on a later
                    // call.
                    registeredLibPaths.Add(libName, loadedDll);
                }
            }
            catch (Exception)
            {
                // Exceptions inside the load are swallowed; the last Win32 error is read and
                // discarded, and the current handle value is returned.
                Marshal.GetLastWin32Error();
            }
        }

        return loadedDll;
    }

    private sealed class ProbeReport
    {
        private string preferredName;
        private readonly List<string> messages;

        public ProbeReport()
        {
            messages = new List<string>();
        }

        public string GetPreferredName()
        {
            return preferredName;
        }

        public void SetPreferredName(string preferredName)
        {
            this.preferredName = preferredName;
        }

        private List<string> GetMessages()
        {
            return messages;
        }

        public void AddMessage(string message, object[] pars)
        {
            GetMessages().Add(string.Format(message, pars));
        }

        public bool HasMessages()
        {
            return GetMessages().Count > 0;
        }

        public string JoinMessages()
        {
            var joiner = StringResources.GetString(1601110163);
            var messagesAsOne = string.Join(joiner, GetMessages().ToArray());
            return messagesAsOne;
        }
    }
}
