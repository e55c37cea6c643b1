/*
 * Creates and removes scratch folders on the local disk. MakeLocalTempFolder puts each folder
 * under one fixed subfolder of the system temp path, named from the UTC time plus a GUID, so
 * DeleteAllLocalTempFolders can clear them all together. CreateLocalTempDir instead puts a GUID
 * folder directly in the temp path. Path helpers create the parent folders of a file path or a
 * whole directory path. Each public method takes a Path-based branch on Windows and Linux and a
 * manual string-building branch on other platforms.
 */
using System.Reflection;
using NLog;

namespace CropRecordsPCL.Helper;

public class TemporaryFilesFolders
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    private static readonly string extraFolder = "CropRecordsFolderYouCanDeleteThisFolder";
    /// <summary>
    /// Root shared by every folder from MakeLocalTempFolder; DeleteAllLocalTempFolders deletes this
    /// whole root.
    /// </summary>
    private static readonly string tempFolderName = Path.Combine(Path.GetTempPath(), extraFolder);
    private static string tempFolderNameSentinel = "/mnt/Imagery/TempWorking/" + extraFolder;

    public static string MakeLocalTempFolder()
    {
        if (OperatingSystem.IsWindows() || OperatingSystem.IsLinux()) return MakeLocalTempFolder_WindowsLinux();
        return MakeLocalTempFolder_Legacy();
    }

    private static string MakeLocalTempFolder_WindowsLinux()
    {
        var now = DateTime.UtcNow;
        // The "##" format drops leading zeros and prints nothing for 0, so 2024-03-07 00:05:09
        // gives "20243759"; the GUID appended next is what keeps names unique.
        var nowString = now.Year + now.Month.ToString("##") + now.Day.ToString("##") + now.Hour.ToString("##") + now.Minute.ToString("##") + now.Second.ToString("##");
        var tempFolder = Path.Combine(tempFolderName, nowString + Guid.NewGuid());

        // CreateDirectory also makes the missing root and does nothing if the folder exists; the
        // Exists check turns a silent failure into an exception.
        Directory.CreateDirectory(tempFolder);
        if (!Directory.Exists(tempFolder)) throw new Exception("Tried to make temp folder " + tempFolder + ", but it still doesn't exist.");

        return tempFolder;
    }

    private static string MakeLocalTempFolder_Legacy()
    {
        var now = DateTime.UtcNow;
        var nowString = now.Year + now.Month.ToString("##") + now.Day.ToString("##") + now.Hour.ToString("##") + now.Minute.ToString("##") + now.Second.ToString("##");
        var tempFolder = string.Empty;
        if (OperatingSystem.IsWindows()) tempFolder = tempFolderName + @"\" + nowString + Guid.NewGuid();
        // Only macOS and Android get a path here; on any other platform tempFolder stays empty,
        // and the CreateDirectory call below throws ArgumentException.
        if (OperatingSystem.IsLinux() || OperatingSystem.IsMacOS() || OperatingSystem.IsAndroid()) tempFolder = tempFolderName + @"/" + nowString + Guid.NewGuid();

        // The root is created first so the per-call folder has a parent; each step is checked
        // again and throws if the folder still does not exist.
        if (!Directory.Exists(tempFolderName))
        {
            Directory.CreateDirectory(tempFolderName);
            if (!Directory.Exists(tempFolderName)) throw new Exception("Tried to make base folder path of " + tempFolderName + ", but the folder still doesn't exist.");
        }

        if (!Directory.Exists(tempFolder))
        {
            Directory.CreateDirectory(tempFolder);
            if (!Directory.Exists(tempFolder)) throw new Exception("Tried to make additional folder beyond base path of " + tempFolder + ", but the folder still doesn't exist.");
        }

        return tempFolder;
    }

    public static void DeleteAllLocalTempFolders()
    {
        DeleteLocalTempFolderAndAllContents(tempFolderName);
    }

    public static void DeleteLocalTempFolderAndAllContents(string tempFolder)
    {
        // A path that does not exist is ignored.
        if (Directory.Exists(tempFolder))
        {
            var di = new DirectoryInfo(tempFolder);
            try
            {
                // Top-level files are deleted before the recursive delete. Any exception is
                // swallowed, so the folder may be left partly deleted with no notice to the
                // caller.
                var files = di.GetFiles();
                foreach (var file in files) file.Delete();

                Directory.Delete(tempFolder, true);
            }
            catch
            {
            }
        }
    }

    public static void MakeSubFoldersIfTheyDontExistOfThisPath(string filename)
    {
        if (OperatingSystem.IsWindows() || OperatingSystem.IsLinux()) MakeSubFoldersIfTheyDontExistOfThisPath_WindowsLinux(filename);
        else MakeSubFoldersIfTheyDontExistOfThisPath_Legacy(filename);
    }

    private static void MakeSubFoldersIfTheyDontExistOfThisPath_WindowsLinux(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return;

        // A trailing separator marks a directory to create in full; otherwise only the parent
        // folders of the file are made, e.g. "/data/out/" creates /data/out and "/data/out/a.csv"
        // also creates /data/out.
        if (path.EndsWith(Path.DirectorySeparatorChar) || path.EndsWith(Path.AltDirectorySeparatorChar))
            MakeSubFoldersIfTheyDontExistOfThisDirectory(path);
        else
            MakeSubFoldersIfTheyDontExistOfThisFile(path);
    }

    private static void MakeSubFoldersIfTheyDontExistOfThisPath_Legacy(string filename)
    {
        try
        {
            // Empty input makes Substring throw, and null input throws as well; the exception is
            // printed to the console and rethrown with its stack intact.
            var lastChar = filename.Substring(filename.Length - 1);
            if (OperatingSystem.IsWindows() && lastChar == "\\" || OperatingSystem.IsLinux() && lastChar == "/")
                MakeSubFoldersIfTheyDontExistOfThisDirectory(filename);
            else
                MakeSubFoldersIfTheyDontExistOfThisFile(filename);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.ToString());
            throw;
        }
    }


    public static void MakeSubFoldersIfTheyDontExistOfThisFile(string filename)
    {
        if (OperatingSystem.IsWindows() || OperatingSystem.IsLinux()) MakeSubFoldersIfTheyDontExistOfThisFile_WindowsLinux(filename);
        else MakeSubFoldersIfTheyDontExistOfThisFile_Legacy(filename);
    }

    private static void MakeSubFoldersIfTheyDontExistOfThisFile_WindowsLinux(string filename)
    {
        // A bare file name has no directory part, so nothing is created.
        var directory = Path.GetDirectoryName(filename);
        if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
    }

    private static void MakeSubFoldersIfTheyDontExistOfThisFile_Legacy(string filename)
    {
        try
        {
            // Splits on both backslashes and forward slashes.
            var filePathParts = filename.Split('\\', '/');
            var lengthOfFilePathParts = filePathParts.Length;
            var directoryWithFilePath = "";

            // The last part is the file name and is skipped. Each prefix ends with the platform
            // separator, so "/tmp/a/b.txt" splits into "", "tmp", "a", "b.txt" and creates "/",
            // "/tmp/" and "/tmp/a/" in turn, with the leading empty part giving the root.
            for (var i = 0; i < lengthOfFilePathParts - 1; i++)
            {
                var directoryName = filePathParts[i];
                directoryWithFilePath = directoryWithFilePath + directoryName + Path.DirectorySeparatorChar;
                if (!Directory.Exists(directoryWithFilePath))
                {
                    Directory.CreateDirectory(directoryWithFilePath);
                    if (!Directory.Exists(directoryWithFilePath))
                        throw new Exception(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Cannot make folder " + directoryWithFilePath);
                }
            }
        }
        catch (Exception ex)
        {
            // Exceptions from creating or checking folders pass on to the caller.
            throw ex;
        }
    }

    public static void MakeSubFoldersIfTheyDontExistOfThisDirectory(string directory)
    {
        if (OperatingSystem.IsWindows() || OperatingSystem.IsLinux()) MakeSubFoldersIfTheyDontExistOfThisDirectory_WindowsLinux(directory);
        else MakeSubFoldersIfTheyDontExistOfThisDirectory_Legacy(directory);
    }

    /// <summary>
    ///     This is going to be as simple as creating the directory, .NET will take care of building the directory on each
    ///     Operating System.
    /// </summary>
    private static void MakeSubFoldersIfTheyDontExistOfThisDirectory_WindowsLinux(string directory)
    {
        // Null or empty input creates nothing.
        if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
    }

    private static void MakeSubFoldersIfTheyDontExistOfThisDirectory_Legacy(string directory)
    {
        try
        {
            // Splits on the platform's separator: backslashes on Windows, forward slashes on every
            // other platform.
            var filePathParts = directory.Split(Path.DirectorySeparatorChar);

            var lengthOfFilePathParts = filePathParts.Length;
            var directoryWithFilePath = "";

            // Unlike the file variant, the loop includes the last part, so "/x/y" creates "/",
            // "/x/" and "/x/y/".
            for (var i = 0; i <= lengthOfFilePathParts - 1; i++)
            {
                var directoryName = filePathParts[i];
                directoryWithFilePath = directoryWithFilePath + directoryName + Path.DirectorySeparatorChar;
                if (!Directory.Exists(directoryWithFilePath))
                {
                    Directory.CreateDirectory(directoryWithFilePath);
                    if (!Directory.Exists(directoryWithFilePath))
                        throw new Exception("Cannot make folder " + directoryWithFilePath);
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    ///     Creates an empty temporary directory on a local path
    /// </summary>
    public static DirectoryInfo CreateLocalTempDir()
    {
        // Created directly under the system temp path rather than under the shared root, so
        // DeleteAllLocalTempFolders does not remove it; "N" formats the GUID as 32 hex digits
        // without hyphens.
        var directory = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
        directory.Create();
        // Refresh reloads the cached state, so the returned object reports that the folder exists.
        directory.Refresh();
        return directory;
    }

    /// <summary>
    ///     Removes a local temporary directory
    /// </summary>
    public static void RemoveLocalTempDir(DirectoryInfo tempDir)
    {
        try
        {
            // A null or missing folder is skipped; delete failures are logged rather than thrown.
            if (tempDir != null && tempDir.Exists) tempDir.Delete(true);
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Unable to delete temporary files: " + tempDir.FullName);
        }
    }
}
