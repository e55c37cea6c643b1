/*
 * Finds the processes that hold a file open by asking the Windows Restart Manager. WhoIsLocking
 * starts a session under a fresh GUID key and registers the single path. It calls RmGetList once
 * with no buffer to learn the count, then again with an array of that size. Each returned process
 * ID becomes a Process object. Any failure yields an empty list, and a session that was started is
 * always ended.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DalbeZo.Helper;

/// <summary>
/// Finds the processes that hold a file open, through the Windows Restart Manager.
/// </summary>
public static class FileUtil
{
    /// <summary>
    /// Sequential layout keeps the fields in the order the native Restart Manager structs use, so
    /// marshalling lines them up.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct RM_UNIQUE_PROCESS
    {
        public int dwProcessId;
        public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct RM_PROCESS_INFO
    {
        public RM_UNIQUE_PROCESS Process;
        /// <summary>
        /// ByValTStr marshals these as fixed inline character buffers of the sizes given, not as
        /// pointers.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string strAppName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string strServiceShortName;
        public int ApplicationType;
        public uint AppStatus;
        public uint TSSessionId;
        [MarshalAs(UnmanagedType.Bool)] public bool bRestartable;
    }

    [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
    private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

    [DllImport("rstrtmgr.dll")]
    private static extern int RmEndSession(uint pSessionHandle);

    [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
    private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, RM_UNIQUE_PROCESS[]? rgApplications, uint nServices, string[]? rgsServiceNames);

    [DllImport("rstrtmgr.dll")]
    private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RM_PROCESS_INFO[]? rgAffectedApps, ref uint lpdwRebootReasons);

    /// <summary>
    /// Windows error code meaning the buffer was too small.
    /// </summary>
    private const int ERROR_MORE_DATA = 234;

    /// <summary>
    /// The processes that lock the file; an empty list when none does or the lookup fails.
    /// </summary>
    public static List<System.Diagnostics.Process> WhoIsLocking(string path)
    {
        var processes = new List<System.Diagnostics.Process>();
        // A nonzero result means no session was opened, so there is nothing to end and the method
        // returns before the try.
        if (RmStartSession(out uint handle, 0, Guid.NewGuid().ToString()) != 0)
        {
            return processes;
        }

        try
        {
            uint procInfo = 0;
            uint rebootReasons = 0;
            if (RmRegisterResources(handle, 1, [path], 0, null, 0, null) != 0)
            {
                return processes;
            }

            // With a zero-length buffer, a file nobody holds returns success rather than
            // ERROR_MORE_DATA, and the list stays empty.
            int result = RmGetList(handle, out uint procInfoNeeded, ref procInfo, null, ref rebootReasons);
            if (result == ERROR_MORE_DATA)
            {
                var processInfo = new RM_PROCESS_INFO[procInfoNeeded];
                // procInfo goes in as the array's capacity and comes back as the number of entries
                // filled.
                procInfo = procInfoNeeded;
                // If more processes appear between the two calls, this call fails too and no
                // processes are added.
                if (RmGetList(handle, out procInfoNeeded, ref procInfo, processInfo, ref rebootReasons) == 0)
                {
                    for (int i = 0; i < procInfo; i++)
                    {
                        try
                        {
                            // GetProcessById throws ArgumentException for a process that is no
                            // longer running; that entry is skipped.
                            processes.Add(System.Diagnostics.Process.GetProcessById(processInfo[i].Process.dwProcessId));
                        }
                        catch (ArgumentException)
                        {
                            // the process has ended since
                        }
                    }
                }
            }
        }
        finally
        {
            RmEndSession(handle);
        }

        return processes;
    }
}
