using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Helper
{
    [CropRecordsPCL.SRDISingleton]
    public class CropRecordsRegistry
    {
        private readonly ILogger<CropRecordsRegistry> logger;

        public CropRecordsRegistry(ILogger<CropRecordsRegistry> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Registers a "File Sync" entry for folders under HKCU; it is written only when the
        /// executable exists.
        /// </summary>
        public void AddCropRecordsFileSyncShell()
        {

            // For Visual Studio on BELDAVIO11, the Assembly.GetExecutingAssembly().Location did not provide the correct path
            // The .exe file for the FileSyncShell is in a different directory.
            // Registry would attempt to call the hard-coded directory and it opens Visual Studio instead of the FileSyncShell
            // Due to time and effort taken to resolve the issue isolated to C11 the code is left as is.
            string filename = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"CropRecordsFileSyncShell.exe");

            if (Environment.MachineName == "BELDAVIO11")
            {
                filename = Path.Combine("C:\\CropRecords\\Code\\DalbeZo\\CropRecordsFileSyncShell\\bin\\Release\\net9.0-windows10.0.19041.0", @"CropRecordsFileSyncShell.exe");
            }

            if (System.IO.File.Exists(filename))
            {
                // Create the top-level key that will be inserted into the context-menu of the shell command
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Classes\\Directory\\shell\\FileSync", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                key.SetValue("", "File Sync", Microsoft.Win32.RegistryValueKind.String);
                key.Close();

                // Place a command key inside the shortcut menu's top-level key that specifies the command line that should run when the user choses
                // the context-menu item
                Microsoft.Win32.RegistryKey keyCmd = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Classes\\Directory\\shell\\FileSync\\command");
                // Quoting both the path and %1 keeps paths that contain spaces whole; %1 is the
                // folder that was clicked.
                keyCmd.SetValue("", "\"" + filename + "\" \"%1\"", Microsoft.Win32.RegistryValueKind.String);
                keyCmd.Close();
            }
        }

        /// <summary>
        /// Throws if the shell key is absent, since OpenSubKey then returns null; a missing
        /// FileSync subkey is ignored.
        /// </summary>
        public void RemoveCropRecordsFileSyncShell()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes\\Directory\\shell", true);
            key.DeleteSubKeyTree("FileSync", false);
            key.Close();
        }

        /// <summary>
        /// Adds a folder context-menu entry that opens cmd in that folder; /k keeps the window
        /// open.
        /// </summary>
        public void AddCommandPromptHere()
        {

            // Create the top-level key that will be inserted into the context-menu of the shell command
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Classes\\Directory\\shell\\Command", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            key.SetValue("", "Command Prompt Here", Microsoft.Win32.RegistryValueKind.String);
            key.Close();

            // Place a command key inside the shortcut menu's top-level key that specifies the command line that should run when the user choses
            // the context-menu item
            Microsoft.Win32.RegistryKey keyCmd = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Classes\\Directory\\shell\\Command\\Command");
            keyCmd.SetValue("", @"cmd.exe /k cd ""%1""", Microsoft.Win32.RegistryValueKind.String);
            keyCmd.Close();
        }

        /// <summary>
        /// Errors are logged rather than thrown, unlike RemoveCropRecordsFileSyncShell.
        /// </summary>
        public void RemoveCommandPromptHere()
        {
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes\\Directory\\shell", true);
                key.DeleteSubKeyTree("Command", false);
                key.Close();
            }
            catch (Exception e)
            {
                logger.LogError(e.ToString());
            }
        }

        /// <summary>
        /// True only when both the caption and the command match exactly what AddCommandPromptHere
        /// writes. Missing keys or values throw, and the empty catch turns that into false.
        /// </summary>
        public bool CommandPromptHereInstalled()
        {
            bool result = false;

            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes\\Directory\\shell\\Command");
                string item = key.GetValue("").ToString();
                if (item == "Command Prompt Here")
                {
                    Microsoft.Win32.RegistryKey keyCmd = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes\\Directory\\shell\\Command\\Command");
                    string itemCmd = keyCmd.GetValue("").ToString();
                    keyCmd.Close();
                    if (itemCmd == @"cmd.exe /k cd ""%1""")
                    {
                        result = true;
                    }
                }
                key.Close();
            }
            catch
            {
            }

            return result;
        }
    }
}
