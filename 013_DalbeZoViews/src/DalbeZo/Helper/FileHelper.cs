/*
 * Opens files and folders for the user through the Windows shell. It can open a file in its
 * associated viewer, open a folder in a new window, or open Explorer with a file selected. Each
 * method starts a separate process and returns without waiting for it.
 */
using CropRecordsPCL;
using GeoLibrary.Model;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.IO;

namespace DalbeZo.Helper
{
    [SRDITransient]
    public class FileHelper(ILogger<FileHelper> logger)
    {
        public void LaunchFileWithSystemViewer(string filePath)
        {
            // A missing file is ignored silently, so callers get no sign that nothing opened.
            if (!File.Exists(filePath))
            {
                return;
            }

            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                // UseShellExecute makes the shell pick the application registered for the file's
                // extension, instead of running the path as a program.
                proc.StartInfo = new ProcessStartInfo(filePath)
                {
                    UseShellExecute = true,
                    WindowStyle = ProcessWindowStyle.Normal
                };
                proc.Start();
            }
            catch (Exception ex)
            {
                logger.LogError(ex.ToString());
            }
        }

        public void OpenDirectoryWithWindowsExplorer(string directoryPath)
        {
            // This method has no existence check and no try block, so a bad path raises an
            // exception from Process.Start to the caller.
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                FileName = directoryPath,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Open a Windows Explorer window and select the file in it.
        /// </summary>
        /// <param name="filePath"></param>
        public void OpenAndSelectFileInWindowsExplorer(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return;
            }

            // Quoting the path keeps a name with spaces together as one argument after /select.
            var argument = "/select, \"" + filePath + "\"";
            System.Diagnostics.Process.Start("explorer.exe", argument);
        }
    }
}
