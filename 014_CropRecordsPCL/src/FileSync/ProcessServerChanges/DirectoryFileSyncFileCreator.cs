/*
 * Builds local sync records for directories, either from a directory already present on disk or
 * from a server history entry, and derives the path fields from the topic folder. The disk-based
 * builder saves its record at once unless asked to delay. The history-based builder never saves;
 * it returns the new record followed by any rows that come back when the file sync manager creates
 * or deletes the directory on disk. In both builders LockDirectory is set only when the path
 * equals the topic folder path.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.ProcessServerChanges
{
    /// <summary>
    /// Just creates IFileSyncFile and CreateDirectoryOrRequestFileResult, based on a IFileSyncTopic and IFileSyncTopicHistory.
    /// </summary>

    public class DirectoryFileSyncFileCreator
    {
        // That is how we save the info onto the database
        readonly IFileSyncFileRepository fileSyncFileRepository;
        // This is how we get info about the files, without actually touching the file system with C#
        readonly ICRIO crIO;
        /// <summary>
        /// Performs the on-disk create or delete for history-based records and hands back further
        /// rows to write.
        /// </summary>
        readonly IFileSyncFile_Manager fileSyncFileManager;

        public DirectoryFileSyncFileCreator(IFileSyncFileRepository fileSyncFileRepository, ICRIO crIO, IFileSyncFile_Manager fileSyncFileManager)
        {
            this.fileSyncFileRepository = fileSyncFileRepository;
            this.crIO = crIO;
            this.fileSyncFileManager = fileSyncFileManager;
        }

        /// <summary>
        /// Returns null when filePath is not an existing directory. Otherwise the record is marked
        /// Changed and Downloaded, with zero size and ticks, an empty checksum and Guid.Empty as
        /// its history ID, since no server entry backs it. With delaySaving true the caller must
        /// write it, as AddOrDeleteDirectoryServerChangeType does by returning it among its rows.
        /// </summary>
        public async Task<IFileSyncFile> GetNewFileSyncFileForDirectoryFoundInDirectory(IFileSyncTopic fileSyncTopic, FilePathApp filePath, bool delaySaving)
        {
            // Only works for directories
            if (!crIO.Directory.Exists(filePath))
            {
                return null;
            }

            // Directory info
            ICRDirectoryInfo di = crIO.Directory.GetDirectoryInfo(filePath);

            IFileSyncFile retval = fileSyncFileRepository.CreateNew();

            retval.Changed = true;
            retval.Conflicted = false;
            retval.Deleted = false;
            retval.Downloaded = true;
            retval.FileDateChangedTicks = 0;
            retval.FileDateCreatedTicks = 0;
            retval.FileName = di.Name;
            retval.FilePath = filePath;
            retval.FileSize = 0;
            retval.FileSyncTopicHistoryID = Guid.Empty;
            retval.FileSyncTopicID = fileSyncTopic.FileSyncTopicID;
            // Folder is the directory holding this one, and ParentFolder is one level higher
            // again: for C:\T\a\b, Folder is C:\T\a and ParentFolder is C:\T.
            retval.Folder = crIO.Path.GetDirectoryName(retval.FilePath);
            retval.IsDirectory = true;
            retval.LockDirectory = (fileSyncTopic.FolderPath == filePath);
            retval.Obsolete = false;
            retval.ParentFolder = crIO.Directory.GetParent(retval.Folder).FullName;
            retval.RelativePath = crIO.Path.GetRelativePath(retval.FilePath, fileSyncTopic.FolderPath);
            retval.SHA1Checksum = "";
            retval.Replacing = false;
            retval.AddLineToOpDiagnostics("Trace1032:GetNewFileSyncFileForDirectoryFoundInDirectory - crIO.Directory.Exists(FilePath) ");

            if (!delaySaving)
            {
                await retval.SaveAsync().ConfigureAwait(false);
            }

            return retval;
        }


        //Contains most of Creator method for File Self-Sync (including input), minus other classes secific references
        //This version only for when there's a directory being created
        public List<IBaseRow_FastUpdate3> CreateFileSyncFileFromFileSyncTopicHistory_Directory(IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, List<IFileSyncFileFilter> TopicFileFilters, FileSyncCache fileSyncCache, bool ExcludeFromSync, CRFileSyncClientOptions fileSyncClientOptions)
        {
            // Returns an empty list, building nothing, when the history path would resolve outside
            // the topic folder. Otherwise the record built from the entry is always first in the
            // list, and it is not saved here, so the caller must write the returned rows.
            List<IBaseRow_FastUpdate3> fastUpdates = new List<IBaseRow_FastUpdate3>();
            if (!pathStaysInsideFolder(fileSyncTopic.FolderPath?.ToString(), fileSyncTopicHistory.FilePathApp?.ToString()))
            {
                return fastUpdates;
            }
            //create fsf from FSTH
            IFileSyncFile fsf = fileSyncFileRepository.CreateNew();
            fsf.Changed = false;
            fsf.Conflicted = false;
            // Deleted mirrors whether the history operation is Delete, and CreateOrDeleteDirectory
            // below receives the record with that value.
            fsf.Deleted = (fileSyncTopicHistory.Operation == "Delete");
            fsf.Downloaded = false;
            fsf.FileDateChangedTicks = fileSyncTopicHistory.DateChangedTicks;
            fsf.FileDateCreatedTicks = fileSyncTopicHistory.DateCreatedTicks;
            fsf.FileName = fileSyncTopicHistory.FileName;
            fsf.FilePath = crIO.Path.Combine(fileSyncTopic.FolderPath, fileSyncTopicHistory.FilePathApp);
            fsf.FileSize = fileSyncTopicHistory.FileSize;
            fsf.FileSyncTopicHistoryID = fileSyncTopicHistory.FileSyncTopicHistoryID;
            fsf.FileSyncTopicID = fileSyncTopic.FileSyncTopicID;
            fsf.Folder = crIO.Path.GetDirectoryName(fsf.FilePath);
            fsf.IsDirectory = true;
            fsf.LockDirectory = (fileSyncTopic.FolderPath == fsf.FilePath);
            fsf.Obsolete = false;
            fsf.ParentFolder = crIO.Directory.GetParent(fsf.Folder).FullName;
            // RelativePath is copied straight from the entry, while FilePath is that same path
            // joined to the topic folder.
            fsf.RelativePath = fileSyncTopicHistory.FilePathApp;
            fsf.SHA1Checksum = fileSyncTopicHistory.SHA1Checksum;
            fsf.SyncEnabled = !ExcludeFromSync;
            fsf.AddLineToOpDiagnostics("Trace1056 - CreateFileSyncFileFromFileSyncTopicHistory_Directory");

            fastUpdates.Add(fsf);

            //Done if Excluding
            if (ExcludeFromSync)
            {
                return fastUpdates;
            }

            //create on file system
            //have to call createOrDeleteDir
            CreateDirectoryOrRequestFileResult fileResult = fileSyncFileManager.CreateOrDeleteDirectory(fsf, fileSyncCache, true, crIO, fileSyncClientOptions);

            if (fileResult.FastUpdates.Count > 0)
            {
                fastUpdates.AddRange(fileResult.FastUpdates);
            }

            return fastUpdates;
        }

        /// <summary>
        /// Resolves both paths to absolute form and rejects the entry when the result climbs above
        /// or leaves the base. With base C:\T, the path a\b gives a\b and passes, and ..\x gives
        /// ..\x and fails. A null or empty path gives . and passes. A rooted path replaces the base
        /// in Combine, so on another drive it stays rooted and fails. A null or empty folderPath
        /// resolves against the current directory.
        /// </summary>
        private static bool pathStaysInsideFolder(string folderPath, string relativePath)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
            string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFull, relativePath ?? string.Empty));
            string rel = System.IO.Path.GetRelativePath(baseFull, full);
            if (rel == ".")
            {
                return true;
            }
            // Requiring a separator after .. keeps names such as ..data, which start with two dots
            // but stay inside, from being rejected.
            return !(rel == ".."
                || rel.StartsWith(".." + System.IO.Path.DirectorySeparatorChar)
                || rel.StartsWith(".." + System.IO.Path.AltDirectorySeparatorChar)
                || System.IO.Path.IsPathRooted(rel));
        }





    }
}
