/*
 * Wraps one uniquely named temp folder under the shared temp root: the constructor creates it,
 * Dispose deletes it with all contents, and OpenInExplorer shows it in Windows Explorer.
 */
using System.Diagnostics;

namespace CropRecordsPCL.Helper;

public class DisposableTempFilesFolder : IDisposable
{
    public string FolderPath { get; } = "";

    public DisposableTempFilesFolder()
    {
        FolderPath = TemporaryFilesFolders.MakeLocalTempFolder();
    }

    public void Dispose()
    {
        if (FolderPath != "") TemporaryFilesFolders.DeleteLocalTempFolderAndAllContents(FolderPath);
    }

    public void OpenInExplorer()
    {
        var startInfo = new ProcessStartInfo
        {
            Arguments = FolderPath,
            FileName = "explorer.exe",
            UseShellExecute = true
        };
        Process.Start(startInfo);
    }
}
