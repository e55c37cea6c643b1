/*
 * Pairs a FileSystemWatcher aimed at one directory with the DBInfo its changes belong to. Setting
 * Path throws if the directory does not exist.
 */
using System.IO;

namespace CropRecordsClientDB
{
    public class FileSyncDirectoryWatcher
    {
        public FileSystemWatcher FileSystemWatcher { get; set; } = new FileSystemWatcher();
        public DBInfo FileSyncDBInfo { get; set; }
        public FileSyncDirectoryWatcher(string directoryPath, DBInfo fileSyncDBInfo)
        {
            FileSystemWatcher.Path = directoryPath;
            FileSyncDBInfo = fileSyncDBInfo;
        }
    }
}
