/*
 * Holds exclusive handles on per-directory lock files and forwards file system events to
 * FileSyncDetectedChanges_Manager. LockDirectory opens lock.crlock in a directory with
 * FileShare.None and keeps the stream in lockedDirectories until UnlockDirectory or
 * UnlockAllDirectories closes it. The Created, Changed and Deleted handlers find the
 * FileSyncDirectoryWatcher for the raising watcher and record the event path against its DBInfo.
 * AddFileSyncDirectory queues path requests under _lock, and ProcessFileSyncDirectoryPaths empties
 * that queue.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks.Dataflow;

namespace CropRecordsClientDB
{
    public class FileSyncDirectoryMonitor : IFileSyncDirectoryMonitor
    {
        /// <summary>
        /// Serializes access to the queued path requests and to lockedDirectories.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Each entry pairs a FileSystemWatcher with the DBInfo its events are recorded against.
        /// Handlers find an entry by reference equality on the sender.
        /// </summary>
        List<FileSyncDirectoryWatcher> _fileSyncDirectoryWatchers = new List<FileSyncDirectoryWatcher>();

        private class FileSyncDirectoryPathRequest
        {
            public string DirectoryPath = "";
        }

        List<FileSyncDirectoryPathRequest> _fileSyncDirectoryPaths = new List<FileSyncDirectoryPathRequest>();

        /// <summary>
        /// Stores the path's ToString() text with no duplicate check, so adding the same directory
        /// twice queues two requests.
        /// </summary>
        public void AddFileSyncDirectory(FilePathApp directoryPath)
        {
            lock (_lock)
            {
                FileSyncDirectoryPathRequest fileSyncDirectoryPathRequest = new FileSyncDirectoryPathRequest()
                {
                    DirectoryPath = directoryPath.ToString()
                };
                _fileSyncDirectoryPaths.Add(fileSyncDirectoryPathRequest);
            }
        }

        /// <summary>
        /// FileSyncDirectoryMonitor_Thread calls this about every 100 ms. Each call discards
        /// whatever has been queued since the previous pass.
        /// </summary>
        public void ProcessFileSyncDirectoryPaths()
        {
            lock (_lock)
            {
                _fileSyncDirectoryPaths.Clear();
            }

        }

        public void StartMonitoringDirectories()
        {
        }

        public void StopMonitoringDirectories()
        {
        }

        private void FileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            if (sender is FileSystemWatcher)
            {
                FileSystemWatcher fsw = (FileSystemWatcher)sender;
                var fileSyncDirectoryWatcher = _fileSyncDirectoryWatchers.FirstOrDefault(f => f.FileSystemWatcher == fsw);
            }
        }

        private void FileSystemWatcher_Error(object sender, ErrorEventArgs e)
        {
            string DebugMessage = "FileSystemWatcher Buffer Overflow Error";
            LogDebugMessage(DebugMessage);
        }

        private void FileSystemWatcher_Created(object sender, FileSystemEventArgs e)
        {
            if (sender is FileSystemWatcher)
            {
                FileSystemWatcher fsw = (FileSystemWatcher)sender;
                var fileSyncDirectoryWatcher = _fileSyncDirectoryWatchers.FirstOrDefault(f => f.FileSystemWatcher == fsw);

                if (fileSyncDirectoryWatcher != null)
                {
                    // Wait() blocks the event-raising thread until AddDetectedChange's task
                    // finishes. If that task fails, Wait() rethrows the failure wrapped in an
                    // AggregateException.
                    FileSyncDetectedChanges_Manager.AddDetectedChange(fileSyncDirectoryWatcher.FileSyncDBInfo, e.FullPath).Wait();
                }
            }
        }

        /// <summary>
        /// Same lookup as the Created handler, written with early returns. Events from a
        /// non-watcher sender or an unregistered watcher are ignored.
        /// </summary>
        private void FileSystemWatcher_Deleted(object sender, FileSystemEventArgs e)
        {
            if (!(sender is FileSystemWatcher))
            {
                return;
            }
            FileSystemWatcher fileSystemWatcher = (FileSystemWatcher)sender;
            var fileSyncDirectoryWatcher = _fileSyncDirectoryWatchers.FirstOrDefault(f => f.FileSystemWatcher == fileSystemWatcher);
            if (fileSyncDirectoryWatcher == null)
            {
                return;
            }
            FileSyncDetectedChanges_Manager.AddDetectedChange(fileSyncDirectoryWatcher.FileSyncDBInfo, e.FullPath).Wait();

        }


        /// <summary>
        /// One file write can raise Changed several times, and each firing calls AddDetectedChange
        /// again for the same path.
        /// </summary>
        private void FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (!(sender is FileSystemWatcher))
            {
                return;
            }
            FileSystemWatcher fileSystemWatcher = (FileSystemWatcher)sender;
            var fileSyncDirectoryWatcher = _fileSyncDirectoryWatchers.FirstOrDefault(f => f.FileSystemWatcher == fileSystemWatcher);
            if (fileSyncDirectoryWatcher == null)
            {
                return;
            }

            FileSyncDetectedChanges_Manager.AddDetectedChange(fileSyncDirectoryWatcher.FileSyncDBInfo, e.FullPath).Wait();
        }

        private void LogDebugMessage(string debugMessage)
        {
            NLog.LogManager.GetCurrentClassLogger().Debug(debugMessage);
        }

        /// <summary>
        /// Does nothing if the directory is missing or this instance already holds its lock. The
        /// lock file is created when absent. FileShare.None makes any other open of it fail, in
        /// this process or another, while the stream is held.
        /// </summary>
        public void LockDirectory(FilePathApp directoryPath)
        {
            lock (_lock)
            {
                if (!Directory.Exists(directoryPath.ToString()))
                    return;

                if (lockedDirectories.ContainsKey(directoryPath.ToString()))
                {
                    return;
                }

                string lockFilePath = System.IO.Path.Combine(directoryPath.ToString(), "lock.crlock");
                try
                {
                    FileStream fileStream = System.IO.File.Open(lockFilePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, System.IO.FileShare.None);
                    // Keys are exact path text compared case-sensitively. For example, C:\Data and
                    // C:\Data\ count as two different entries.
                    lockedDirectories.Add(directoryPath.ToString(), fileStream);
                }
                catch (Exception ex)
                {
                    // Opening fails if, for example, another process holds the file. The exception
                    // is swallowed, so the caller cannot tell whether the lock was taken.
                    return;
                }
            }
        }

        public void UnlockDirectory(FilePathApp directoryPath)
        {
            lock (_lock)
            {
                UnlockOneDirectory(directoryPath.ToString());
            }
        }

        /// <summary>
        /// The caller must already hold _lock. Closing the stream releases the share lock, but the
        /// lock file stays on disk. A path that is not locked is ignored.
        /// </summary>
        private void UnlockOneDirectory(string directoryPath)
        {
            if (!lockedDirectories.ContainsKey(directoryPath))
            {
                return;
            }
            FileStream fileStream = lockedDirectories[directoryPath];
            fileStream.Close();
            fileStream.Dispose();
            lockedDirectories.Remove(directoryPath);
        }

        public void UnlockAllDirectories()
        {
            lock (_lock)
            {
                // The keys are copied first because UnlockOneDirectory removes entries. Removing
                // from a Dictionary while enumerating its Keys would throw
                // InvalidOperationException.
                List<string> filesToUnlock = new List<string>();
                foreach (var key in lockedDirectories.Keys)
                {
                    filesToUnlock.Add(key);
                }
                foreach (var key in filesToUnlock)
                {
                    UnlockOneDirectory(key);
                }
            }
        }



        Dictionary<string, FileStream> lockedDirectories = new Dictionary<string, FileStream>();
    }
}
